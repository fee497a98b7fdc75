/*
 * Plays a hover craft's engine and nitro sounds and passes screen taps to colliders near the
 * camera. Each FixedUpdate spends StartGame's nitro charge on a button press, raycasts new
 * touches, fades the start sound into a flying loop, then crossfades two loops by
 * HovController.vertical. NitroActive and NitroDeative switch the nitro flags and
 * StartGame.nitroActive together, linked by a 3 s Invoke. flysource needs at least four sources.
 */
using UnityEngine;
using System.Collections;


public class AudioController : MonoBehaviour
{
    float maxRayDist;
    public HovController hov;
    public StartGame strgame;
    public AudioSource[] flysource;
    int cnt;
    float fvol;
    bool startfly;
    bool nowfly;
    bool nitro;
    RaycastHit hitInfo;
    public SButtonNew NButton;
    float time;
    void Start()
    {
        flysource[0].volume = 0.4f;
        NButton = GameObject.Find("SButton").GetComponent<SButtonNew>();
        strgame = GameObject.Find("StartGame").GetComponent<StartGame>();
        hov = GetComponent<HovController>();
        // A ray length under 0.1 falls back to 0.5, so taps reach only colliders within half a
        // unit of the near plane.
        if (maxRayDist < 0.1f)
        {
            maxRayDist = 0.5f;
        }
    }
    void FixedUpdate()
    {
       
        if (!strgame.nosEnd)
        {
            if (NButton.ButtonPressed && !nitro)
            {

                NitroActive();
                // Each boost costs 23. NitroDeative clears nitro after 3 s, so a held button
                // boosts again: from 50 the charge goes 27, 4, then -19. The check below clamps
                // -19 to 0, ends the boost at once and sets nosEnd.
                strgame.nosPos -= 23f;
                nitro = true;
            }
            if (strgame.nosPos <= 0)
            {
                strgame.nosPos = 0;
                NitroDeative();
                strgame.nosEnd = true;
            }
        }

      // Later touches overwrite earlier ones, so a double tap found anywhere in the touch list
      // wins for this step. Only a touch that begins this step counts, so a held finger taps once.
      foreach (Touch t in Input.touches)
	  {
		if(t.tapCount==1&&t.phase==TouchPhase.Began){
		Ray ray=Camera.main.ScreenPointToRay(t.position);
			if(Physics.Raycast(ray,out hitInfo,maxRayDist)){
              cnt=1;
			 }
        }
		
		if(t.tapCount==2&&t.phase==TouchPhase.Began){
		Ray ray=Camera.main.ScreenPointToRay(t.position);
			if(Physics.Raycast(ray,out hitInfo,maxRayDist)){
              cnt=2;
			 }
          }
        
	  }
      
      // cnt is cleared as its coroutine starts, so each tap sends its message once; a double
      // tap also starts a boost, which ends itself after 3 s.
      if (cnt == 1)
      {
          cnt = 0;
          StartCoroutine("TouchDelay1");
      }
      if (cnt == 2)
      {
          cnt = 0;
          StartCoroutine("TouchDelay2");
          NitroActive();
          nitro = true;
      }



      // Every step schedules another NexSource, so several calls fire from 3.2 s on, each setting
      // the same values.
      if (!startfly)
      {
          if (fvol <= 0.4)
          {
              fvol += 0.003f;
          }
          flysource[1].volume = fvol;
          Invoke("NexSource", 3.2f);
      }

        // Frozen during a boost. At vertical 0, source 2 gets -0.4, raised to 0.2, and source 1
        // gets 0.4; at -1, source 1 gets 1.4, capped at 0.8.
        if (startfly&&!nowfly)
        {
            flysource[2].volume = hov.vertical-0.4f;
            flysource[1].volume = 0.4f-hov.vertical;

            if (flysource[1].volume > 0.8f)
            {
                flysource[1].volume = 0.8f;

            }
            if (flysource[2].volume < 0.2f)
            {
                flysource[2].volume = 0.2f;

            }
        }


    }

    void NitroActive()
    {
        nitro = true;
       nowfly = true;
        flysource[3].Play();
        flysource[3].volume = 0.7f;
        strgame.nitroActive = true;
        Invoke("NitroDeative", 3);
    }
    void NitroDeative()
    {
        flysource[3].volume = 0;
        strgame.nitroActive = false;
        nitro = false;
        nowfly = false;

    }

    void NexSource()
    {
        flysource[0].volume = 0;
        flysource[1].volume = 0.4f;
        startfly = true;
    }



    IEnumerator TouchDelay1()
    {

        hitInfo.transform.SendMessage("SingleTap");
        yield return new WaitForSeconds(0.5f);
        Debug.Log("Reset cnt to zero");
        cnt = 0;
        

	}
      IEnumerator TouchDelay2()
    {

        hitInfo.transform.SendMessage("DoubleTap");
        yield return new WaitForSeconds(0.5f);
        Debug.Log("Reset cnt to one");
        // Setting 1, not 0, makes the next step run TouchDelay1, so SingleTap follows 0.5 s after
        // DoubleTap and is sent to whatever hitInfo holds then.
        cnt = 1;
        

	}

}
