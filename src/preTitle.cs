/*
 * Shows the logo for one second and hides it, then after another 0.05 seconds loads the "01_title"
 * scene. Start caches gameConfig and prefs from "_var" and finds "logo" before starting the
 * coroutine.
 */
using UnityEngine;
 using System.Collections;
 using System.Collections.Generic;
 using System;
 [System.Serializable]
 public class preTitle : MonoBehaviour
 {
     private GameObject logo;
     private gameConfig gameConfig;
     private prefs prefs;
     public virtual void Awake()
     {
     }
     public virtual void Start()
     {
         this.gameConfig = GameObject.Find(("_var" as string)).GetComponent<gameConfig>();
         this.prefs = GameObject.Find(("_var" as string)).GetComponent<prefs>();
         logo = GameObject.Find(("logo" as string));
         StartCoroutine(LoadLobby());
     }
     public virtual IEnumerator LoadLobby()
     {
         // WaitForSeconds uses scaled time, so both waits stretch or stall with Time.timeScale.
         yield return new WaitForSeconds((Single)1);
         logo.SetActive(false);
         yield return new WaitForSeconds(0.05f);
         Application.LoadLevel(("01_title" as string));
     }
 }
