/*
 * A state command that attaches a VHS-style post-process component to the main camera when it
 * starts and destroys it when finished or released.
 */
using FootbalTycoon.States;
using SyroLio.Core;
using UnityEngine;

namespace FootbalTycoon.Commands
{
    public class VHSCommand : StateCommand
    {
        private VHSPostProcessEffect _effectComponent;

        protected override void OnStart(params object[] args)
        {
            base.OnStart(args);
            // Camera.main must exist when the command starts, or this line throws before the
            // effect is set up.
            _effectComponent = Camera.main.gameObject.AddComponent<VHSPostProcessEffect>();
            var shader = Resources.Load<Shader>("VHSPostProcessEffect");
            // Every Texture found under the VHSTexture resources path is passed to Init together
            // with the shader.
            var textures = Resources.LoadAll<Texture>("VHSTexture");
            _effectComponent.Init(shader, textures);
        }

        /// <summary>
        /// Lets other code end the effect early: the component is destroyed, then the command
        /// terminates with false.
        /// </summary>
        public void FinishCommand()
        {
            UnityEngine.Object.Destroy(_effectComponent);
            Terminate(false);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            UnityEngine.Object.Destroy(_effectComponent);
        }
    }
}
