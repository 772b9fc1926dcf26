/*
 * Gives static access to sound spawning. Awake copies inspector values into statics so they are
 * ready before any Start runs. Create then spawns a copy of PrefabSound with the given clip, but
 * only if it is local or within the prefab's audible distance of BancoDados.PlayerAtual.
 */
using UnityEngine;
using UnityEngine.Audio;

public class Sounds : MonoBehaviour
{
    public GameObject PrefabSound;
    public AudioClip DropItemInsp;
    public static AudioClip DropItem;

    public static float distanceMax;
    public AudioMixer masterMixerInsp;
    public static AudioMixer masterMixer;


	void Awake ()
    {
        DropItem = DropItemInsp;
        masterMixer = masterMixerInsp;
        distanceMax = PrefabSound.GetComponent<AudioSource>().maxDistance;
    }
	
	// Use this for initialization
	void Start ()
    {
        UpdateVolume();
	}

    public static void UpdateVolume()
    {
        // The stored ints act as mute flags: 1 sets the mixer group to -80 dB and 0 sets it to 0
        // dB.
        masterMixer.SetFloat("game", -80 * PlayerPrefs.GetInt("VolumeP"));
        masterMixer.SetFloat("music", -80 * PlayerPrefs.GetInt("VolumeM"));
    }

    public static void Create(Vector3 Position, AudioClip somReproduzir, bool StartPlay = false, float volumeSound = 1, bool local = false, float timeDestroy = 2)
    {
        if (local || Vector3.Distance(BancoDados.PlayerAtual.transform.position, Position) < distanceMax)
        {
            GameObject dataBank = BancoDados.thisPrefab;
            // Create is static, so the prefab is read from the Sounds component on
            // BancoDados.thisPrefab.
            GameObject newSound = Instantiate(dataBank.GetComponent<Sounds>().PrefabSound, Position, dataBank.transform.rotation) as GameObject;
            newSound.GetComponent<AudioSource>().clip = somReproduzir;
            // A timeDestroy of zero or less leaves the object alive.
            if (timeDestroy > 0)
                Destroy(newSound, timeDestroy);
            if (StartPlay)
                newSound.GetComponent<AudioSource>().Play();
            else
                newSound.AddComponent<SoundsPlay>();
            newSound.GetComponent<AudioSource>().volume = volumeSound;
            newSound.name = somReproduzir.name;
        }
    }
}
