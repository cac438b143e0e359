/*
 * Keeps one persistent background music player and picks the track each frame from the loaded
 * scene name and, in MainGame, from whether the Venture window is open.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager mInstance = null;
    public AudioClip LoginBGM;
    public AudioClip NormalBGM;
    public AudioClip BattleBGM;

    private AudioSource audioSource;
    void Start()
    {
    
	    // A copy created after a scene load destroys its own object, so only the first instance
	    // survives and plays.
	    if(mInstance != null) {
            enabled = false;
            Destroy(this.gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);
        mInstance = this;

        audioSource = transform.GetComponent<AudioSource>();
	}
	
	void Update () 
	{
        if(Application.loadedLevelName=="Login")
        {
            // Clips are compared by name, so the track restarts only when the wanted clip differs
            // from the current one.
            if( audioSource.clip==null || audioSource.clip.name!=LoginBGM.name )
	            ChangeBGM(LoginBGM);
        }
        else if (Application.loadedLevelName == "MainGame" && WindowsManager.WindowsType != WindowsType.Venture)
        {
            if (audioSource.clip == null || audioSource.clip.name != NormalBGM.name)
                ChangeBGM(NormalBGM);
        }
        else if (Application.loadedLevelName == "MainGame" && WindowsManager.WindowsType == WindowsType.Venture)
        {
            if (audioSource.clip == null || audioSource.clip.name != BattleBGM.name)
                ChangeBGM(BattleBGM);
        }
	}

    private void ChangeBGM(AudioClip mAudioClip) 
    {
        audioSource.Stop();
        audioSource.clip = mAudioClip;
        audioSource.Play();
    }
}
