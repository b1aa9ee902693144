/*
 * Queues text from any thread and writes it to the Unity console from a background worker. LogText
 * adds entries under a lock on the queue, and the worker started in OnStart loops, taking one
 * entry at a time under that same lock and passing it to Debug.Log. The loop runs until
 * OnReleaseResources requests cancellation.
 */
using System.ComponentModel;

using UnityEngine;

using SyroLio.Core;
using System.Collections.Generic;

public sealed class ContextLessLogging : MonoSingleton<ContextLessLogging>
{
    private Queue<string> _logQueue = new Queue<string>();
    private BackgroundWorker _workerThread;

    protected override void OnStart()
    {
        base.OnStart();

        _workerThread = new BackgroundWorker();
        _workerThread.DoWork += OnDoWork;
        _workerThread.RunWorkerAsync();
        _workerThread.WorkerSupportsCancellation = true;
    }

    protected override void OnReleaseResources()
    {
        base.OnReleaseResources();
        _workerThread.CancelAsync();
    }

    public void LogText(string text)
    {
        lock (_logQueue)
        {
            _logQueue.Enqueue(text);
        }
    }

    private void OnDoWork(object sender, DoWorkEventArgs e)
    {
        while (true)
        {
            // Checked at the top of each pass, so once cancellation is requested any entries still
            // queued are not written.
            if(_workerThread.CancellationPending)
                break;
            if (_logQueue.Count > 0)
            {
                lock (_logQueue)
                {
                    Debug.Log(_logQueue.Dequeue());
                }
            }
        }
    }
}
