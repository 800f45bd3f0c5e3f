/*
 * Runs a coroutine that restarts itself after every wait; while zanting is false it moves the
 * AudioSource to the clip picked by the 1-based static xuanzhe and plays it again whenever it has
 * stopped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AudioYin : MonoBehaviour {

    public AudioClip[] aucilp;
    public int yinshi = 5;
    public AudioSource ausource;
   public static int xuanzhe;
    int shangxuan;
   public static bool zanting;
    float fl;
    void Start()
    {
        zanting = true;
        xuanzhe = 1;
        StartCoroutine(Wait(this.yinshi));
    }
    void Update()
    {
    }
    private IEnumerator Wait(int time)
    {

        if (zanting==false)
        {
            // shangxuan starts at 0, so the first pass after unpausing always loads a clip;
            // xuanzhe 1 maps to aucilp[0].
            if (shangxuan != xuanzhe)
            {
                ausource.Stop();
                ausource.clip = aucilp[xuanzhe - 1];
                ausource.Play();
            }
            shangxuan = xuanzhe;
            // A time above zero means a clip is partway through, so it checks again in 2 s;
            // otherwise it plays again and waits yinshi seconds.
            if (ausource.time>0)
            {
                yield return new WaitForSeconds(2);
            }
            else
            {
                ausource.Play();
                yield return new WaitForSeconds(time);

            }

        }
        else
        {
            yield return new WaitForSeconds(1);

        }
        
        StartCoroutine(Wait(this.yinshi));
    }


}
