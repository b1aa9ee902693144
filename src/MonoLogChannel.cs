/*
 * Fifteen log channels valued 0 to 14, All being 2.
 */
using UnityEngine.Scripting;

public enum MonoLogChannel
{
   Store,
   Flurry,
   All,
   Exceptions,
   Warnings,
   Leaks,
   Core,
   UI,
   Configs,
   Test,
   Scene,
   Sound,
   Game,
   QAData,
   FB
}
