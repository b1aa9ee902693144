// Stand-in for the game's VHS camera image effect (a renderer script with its shader and noise textures, not in this
// build): it keeps what it is given and draws nothing, as the console screen has no camera image.
using UnityEngine;

public class VHSPostProcessEffect : MonoBehaviour
{
    private Shader _shader;
    private Texture[] _textures;

    public void Init(Shader shader, Texture[] textures)
    {
        _shader = shader;
        _textures = textures;
    }
}
