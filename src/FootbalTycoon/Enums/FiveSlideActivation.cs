/*
 * Three activation options, Activation1 to Activation3, valued 0, 1 and 2.
 */
using UnityEngine;

namespace FootbalTycoon.Enums
{
    public enum FiveSlideActivation
    {
        Activation1,
        Activation2,
        Activation3
    }
}
