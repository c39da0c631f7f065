/*
 * Declares the contract for persistent game settings: volumes, display, quality, licence and intro
 * flags, and typed custom values stored by name. A SettingsChanged event reports which
 * SettingsType changed.
 */
using UnityEngine;

/// <summary>
/// Handler signature for SettingsChanged; the argument names the setting that changed.
/// </summary>
public delegate void SettingsTypeDelegate(SettingsType type);

/// <summary>
/// Each member identifies one setting in SettingsChanged notifications.
/// </summary>
public enum SettingsType {

    RESOLUTION = 0,
    BACKGROUND_VOLUME = 1,
    SFX_VOLUME = 2,
    VOICE_VOLUME = 3,
    MOVIE_VOLUME = 4,
    QUALITY = 5,
    PLAYED_INTRO = 6,
    OFFLINE_VIDEO = 7,
    GGS_ASK_STATE = 8,
    GGS_AUTO_LOGIN = 9,
    OWNS_FULL_VERSION = 10,
    USED_KEY = 11,
    PROMPT_FOR_UPDATE = 12,
    VERSION = 13

}

namespace EduUtils.Data {

    public interface ISettings {

        event SettingsTypeDelegate SettingsChanged;

        float backgroundVolume { get; set; }
        float sfxVolume { get; set; }
        float voiceVolume { get; set; }

        bool OwnsFullVersion { get; set; }

        bool playedIntro { get; set; }

        bool GGSAutoLogin { get; set; }

        bool isFullScreen { get; set; }

        Resolution resolution { get; set; }

        int QualityLevel { get; set; }

        string QualityLevelName { get; }

        bool OfflineVideoStorage { get; set; }

        bool promptForUpdate { get; set; }

        bool UsedKeyToActivate { get; set; }

        float MovieVolume { get; set; }

        Resolution getActualCurrentResolution();
        void SetCustom<T>(string name, T value);
        bool GetCustom<T>(string name, out T result);

    }

}
