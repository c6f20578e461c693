using UnityEngine;
using System;
using EventExtensions;

public static class Options {
    #region Constants

    /// <summary>
    /// These keys index values stored in PlayerPrefs; renaming one makes saved settings fall back
    /// to defaults.
    /// </summary>
    private const string musicVolumePrefsKey = "OptionsMusicVol";
    private const string soundVolumePrefsKey = "OptionsSoundVol";
    private const string steeringMethodPrefsKey = "SteeringMethod";
    private const string cameraModePrefsKey = "CameraMode";
    private const string speedUnitsPrefsKey = "SpeedDisplayUnits";
    private const string gyroSensitivityPrefsKey = "OptionsGyroSens";
    
    const float defaultMusicVolume = .75f;
    const float defaultSoundVolume = .75f;
    const SteeringMethod defaultSteeringMethod = SteeringMethod.Tilt;
    const CameraMode defaultCameraMode = CameraMode.FPP;
    const SpeedDisplayUnits defaultSpeedUnits = SpeedDisplayUnits.KPH;
    const float defaultGyroSensitivity = .45f;

    #endregion

    #region Events

    /// <summary>
    /// Only this event starts with an empty handler; the others depend on Fire handling having no
    /// subscribers.
    /// </summary>
    public static event EventExtensions.EventDelegate GyroSensitivityChangedEvent = delegate { };
    public static event EventExtensions.EventDelegate SteeringMethodChangedEvent;
    public static event EventExtensions.EventDelegate MusicVolumeChangedEvent;
    public static event EventExtensions.EventDelegate SoundVolumeChangedEvent;
    public static event EventExtensions.EventDelegate CameraModeChangedEvent;

    #endregion

    #region Fields

    private static bool mute;
    // Private backing fields.
    private static float musicVolume = defaultMusicVolume;
    private static float soundVolume = defaultSoundVolume;

    private static SteeringMethod steeringMethod;
    private static CameraMode cameraMode;
    private static SpeedDisplayUnits speedUnits;

    private static float gyroSensitivity = defaultGyroSensitivity;

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets a value indicating if audio should be muted.
    /// </summary>
    /// <value><c>true</c> if muted; otherwise, <c>false</c>.</value>
    public static bool Mute
    {
        get
        {
            return mute;
        }

        set
        {
            mute = value;
            // Mute changes the volume that getters report, so both volume listeners are notified
            // without changing the stored levels.
            MusicVolumeChangedEvent.Fire();
            SoundVolumeChangedEvent.Fire();

            // No need to save since volume is stored in backing field.
        }
    }

    /// <summary>
    /// Gets or sets the music volume, where 1 is maximum and 0 is “Off”.
    /// </summary>
    public static float MusicVolume
    {
        get
        {
            return mute ? 0f : musicVolume;
        }
        set
        {
            // We do not always save if the value differs.
            // This is designed for slider use. That is, it makes it so that the save occurs
            // when it shouldn’t, aka when dragging the knob.
            if (musicVolume != value)
            {
                musicVolume = value;
                MusicVolumeChangedEvent.Fire();
                // No need to save since volume is stored in backing field.
            }
        }
    }

    /// <summary>
    /// Gets or sets the sound volume, where 1 is maximum and 0 is “Off”.
    /// </summary>
    public static float SoundVolume
    {
        get
        {
            return mute ? 0f : soundVolume;
        }
        set
        {
            // We do not always save if the value differs.
            // This is designed for slider use. That is, it makes it so that the save occurs
            // when it shouldn’t, aka when dragging the knob.
            if (soundVolume != value)
            {
                soundVolume = value;
                SoundVolumeChangedEvent.Fire();
                // No need to save since volume is stored in backing field.
            }
        }
    }

    public static SteeringMethod SteeringMethod
    {
        get
        {
            return steeringMethod;
        }
        set
        {
            // Changing steering, camera, units or sensitivity saves every option at once,
            // including the volumes.
            if(steeringMethod != value)
            {
                steeringMethod = value;
                SteeringMethodChangedEvent.Fire();
                Save();
            }
        }
    }

    public static bool SteeringWithTilt
    {
        get 
        {
            return steeringMethod == SteeringMethod.Tilt;
        }
    }

    public static CameraMode CameraMode
    {
        get
        {
            return cameraMode;
        }
        set
        {
            if (cameraMode != value)
            {
                cameraMode = value;
                CameraModeChangedEvent.Fire();
                Save();
            }
        }
    }
    public static SpeedDisplayUnits SpeedUnits
    {
        get
        {
            return speedUnits;
        }
        set
        {
            if(speedUnits != value)
            {
                speedUnits = value;
                Save();
            }
        }
    }
    public static float GyroSensitivity {
        get
        {
            return gyroSensitivity;
        }
        set
        {
            if (gyroSensitivity != value)
            {
                gyroSensitivity = value;
                GyroSensitivityChangedEvent.Fire();
                Save();
            }
        }
    }

    #endregion

    #region Methods

    public static void Save()
    {
        // Stores the raw volumes, not the muted ones, so mute is never saved.
        PlayerPrefs.SetFloat(musicVolumePrefsKey, musicVolume);
        PlayerPrefs.SetFloat(soundVolumePrefsKey, soundVolume);
        PlayerPrefs.SetInt(steeringMethodPrefsKey, (int) steeringMethod);
        PlayerPrefs.SetInt (cameraModePrefsKey, (int) cameraMode);
        PlayerPrefs.SetInt (speedUnitsPrefsKey, (int) speedUnits);
        PlayerPrefs.SetFloat(gyroSensitivityPrefsKey, gyroSensitivity);
        PlayerPrefs.Save();
    }

    public static void Reset()
    {
        musicVolume = defaultMusicVolume;
        soundVolume = defaultSoundVolume;
        steeringMethod = defaultSteeringMethod;

        // Devices without tilt fall back to button steering, both on reset and on load.
        if (steeringMethod == SteeringMethod.Tilt && !Device.CanTilt ())
            steeringMethod = SteeringMethod.Buttons;
        
        cameraMode = defaultCameraMode;
        speedUnits = defaultSpeedUnits;
        gyroSensitivity = defaultGyroSensitivity;
    }

    public static void Load()
    {
        try
        {
            // Load values.
            musicVolume = Mathf.Clamp01(PlayerPrefs.GetFloat(musicVolumePrefsKey, defaultMusicVolume));
            soundVolume = Mathf.Clamp01(PlayerPrefs.GetFloat(soundVolumePrefsKey, defaultSoundVolume));
            steeringMethod = (SteeringMethod)(PlayerPrefs.GetInt(steeringMethodPrefsKey, (int) defaultSteeringMethod));

            if (steeringMethod == SteeringMethod.Tilt && !Device.CanTilt ())
                steeringMethod = SteeringMethod.Buttons;
            
            cameraMode = (CameraMode)(PlayerPrefs.GetInt (cameraModePrefsKey, (int) defaultCameraMode));
            speedUnits = (SpeedDisplayUnits) (PlayerPrefs.GetInt (speedUnitsPrefsKey, (int) defaultSpeedUnits));
            // Without a saved sensitivity the car data default is used, so DataManager must
            // already be loaded; an exception here leads to Reset.
            var gyroLimit = DataManager.Instance.carDataManager.defaultGyroLimit;
            gyroSensitivity = PlayerPrefs.GetFloat(gyroSensitivityPrefsKey, gyroLimit);
        }
        catch (Exception)   // Default to reset if loading settings failed.
        {
            Reset();
        }
    }

    #endregion
}
