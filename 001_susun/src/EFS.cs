/// <summary>
/// Sound effect ids: the clip names under Resources/Audio that SoundPlayer.PlayEFS loads.
/// </summary>
public static class EFS
{
    /// <summary>
    /// Each value spells out its own constant's name. A clip renamed under Resources/Audio needs
    /// both the constant and its string changed here to keep them in step. The _01 entries are
    /// separate clips with their own ids.
    /// </summary>
    public const string sound_common_cardmatch          = "sound_common_cardmatch";
    public const string sound_common_cardmatch_01       = "sound_common_cardmatch_01";
    public const string sound_common_cardmatchend       = "sound_common_cardmatchend";
    public const string sound_common_cardmatchend_01    = "sound_common_cardmatchend_01";
    public const string sound_common_bankruptcy         = "sound_common_bankruptcy";
    public const string sound_common_badarrange         = "sound_common_badarrange";
    public const string sound_common_bonushand          = "sound_common_bonushand";
    public const string sound_common_handmission        = "sound_common_handmission";
}
