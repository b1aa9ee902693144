/*
 * Groups personalities by PersonalitySubType: None is 0, and the nine traits fall three each into
 * groups 1, 2 and 3.
 */
namespace FootbalTycoon.Enums
{
    public enum PersonalityType
    {
        [PersonalitySubType(0)]
        None,

        [PersonalitySubType(1)]
        Aggressive,
        [PersonalitySubType(1)]
        Unpredictable,
        [PersonalitySubType(1)]
        Arrogant,

        [PersonalitySubType(2)]
        Balanced,
        [PersonalitySubType(2)]
        Leader,
        [PersonalitySubType(2)]
        Responsible,

        [PersonalitySubType(3)]
        Hardworking,
        [PersonalitySubType(3)]
        Cooperative,
        [PersonalitySubType(3)]
        FastLearner
    }
}
