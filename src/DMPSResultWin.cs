/*
 * Keeps one scene-wide instance around a ParticleSystem on the same GameObject, letting other code
 * start it with Play and stop it with StartHomeMode.
 */
using UnityEngine;

public class DMPSResultWin : MonoBehaviour
{
    #region Singleton pattern
    protected static DMPSResultWin instance = null;

    public static DMPSResultWin Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake(){
		if(instance != null && instance != this){
			Destroy(this.gameObject);
			return;
		}
		instance = this;
	}

    void OnApplicationQuit()
    {
		instance = null;
    }
    #endregion

    #region initialize
    ParticleSystem particleSystem;
	
	void Start ()
    {
        // The reference is set only here, so Play and StartHomeMode need Start to have run first.
        particleSystem = GetComponent<ParticleSystem>();
	}
    #endregion

    #region start home mode
    public void StartHomeMode()
    {
        if (particleSystem.isPlaying)
        {
            particleSystem.Stop();
        }
    }
    #endregion

    public void Play()
    {
        particleSystem.Play();
    }
}
