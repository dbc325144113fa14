/*
 * Runs the chase timeline of a round. StartPlayMode launches EnuLevel by name so that
 * FinishPlayMode can stop it by the same name. After ten quiet seconds the chaser appears and the
 * music switches. From then on, every 2 to 5 seconds, the chaser speeds up and the empty-block
 * range shrinks until the round is finished.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Random = UnityEngine.Random;

public class DMLevelManager : MonoBehaviour
{
    protected static DMLevelManager instance = null;
    public static DMLevelManager Instance { get { return instance; } }
    void Awake()
    {
        if (instance != null &&
        instance != this)
        {
            Destroy(this.gameObject);
            return;
        }

        instance = this;
    }
    void OnApplicationQuit()
    {
        instance = null;
    }

    public void StartPlayMode()
    {
        StartCoroutine("EnuLevel");
    }

    public void FinishPlayMode()
    {
        StopCoroutine("EnuLevel");
    }

    IEnumerator EnuLevel()
    {
        yield return new WaitForSeconds(10f);

        NGUITools.PlaySound(DMSoundManager.Instance.chaserAppearAudioClip);
        DMSoundManager.Instance.ReplaceBGMPlayChased();

        DMChaser.Instance.StartChase();
        DMPlayHero.Instance.Chased();

        DMBackground.Instance.ResetTargetColor();

        while (true)
        {
            DMChaser.Instance.AddSpeed();
            DMPlayBlockContainer.Instance.blockThemeHelper.ReduceRandEmptyBlockRange();

            yield return new WaitForSeconds(Random.Range(2f, 5f));
        }
    }
}
