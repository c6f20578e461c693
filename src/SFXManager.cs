/*
 * Plays the button and bonus sounds from a prefab spawned under the persistent anchor, with
 * Instance creating it on first use. Start records each AudioSource's authored volume as its base.
 * It then scales that base by Options.SoundVolume now and again whenever SoundVolumeChangedEvent
 * fires.
 */
using UnityEngine;

public class SFXManager : MonoBehaviour {

    private const string prefabPath = "Prefabs/SFXManager";
    private static SFXManager instance;

    public static SFXManager Instance {
        get {
            if (instance == null) {
                Create ();
            }
            return instance;
        }
    }

    public static void Create(){
        // Create does not check for an existing instance, so each call spawns a new one and
        // replaces the reference.
        instance = CreationHelper.SpawnLocal<SFXManager>(prefabPath, PersistentAnchor.Get (), new Vector3());
    }

    public AudioSource buttonSound;
    public float buttonVolume;
    public AudioSource bonusSound;
    public float bonusVolume;

    void Start() {
        // The bases are captured before the first refresh, so later refreshes scale the authored
        // value rather than an already scaled one. For example, 0.8 at sound volume 0.5 plays at
        // 0.4.
        buttonVolume = buttonSound.volume;
        bonusVolume = bonusSound.volume;

        RefreshVolumes();

        Options.SoundVolumeChangedEvent += RefreshVolumes;
    }

    void OnDestroy() {
        // Unsubscribing keeps the static event from calling into a destroyed object.
        Options.SoundVolumeChangedEvent -= RefreshVolumes;
    }

    public void PlayButtonSound() {

        buttonSound.Play ();
    }

    public void PlayLevelSound(){
    }

    public void PlayBonusSound(){
        bonusSound.Play();
    }

    void RefreshVolumes() {
        buttonSound.volume = buttonVolume * Options.SoundVolume;
        bonusSound.volume = bonusVolume * Options.SoundVolume;
    }
}
