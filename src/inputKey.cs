/*
 * Maps the Escape key to a per-scene back action. From "01_title" it quits the application, and
 * from "02_lobby" it returns to the title. From each other listed scene it loads "02_lobby". Scene
 * names not listed ignore the key. The gameData and userData references are fetched from the
 * "_var" object at Start.
 */
using UnityEngine;
 using System;
 [System.Serializable]
 public class inputKey : MonoBehaviour
 {
     private gameData gameData;
     private userData userData;
     public virtual void Start()
     {
         this.gameData = GameObject.Find(("_var" as string)).GetComponent<gameData>();
         this.userData = GameObject.Find(("_var" as string)).GetComponent<userData>();
     }
     public virtual void Update()
     {
         // GetKeyDown is true only on the frame the key goes down, so holding Escape does not
         // repeat the transition. On Android the system back button is reported as Escape.
         if (Input.GetKeyDown(("escape" as string)))
         {
             print(("------------" as string));
             String tmpswitch2 = null;
             // loadedLevelName is the name of the last scene loaded with LoadLevel. The
             // comparisons below are exact, case-sensitive string matches.
             tmpswitch2 = (Application.loadedLevelName as string);
             if (tmpswitch2 == ("01_title" as string))
             {
                 // Application.Quit is ignored when running in the editor.
                 Application.Quit();
             }
             else
             {
                 if (tmpswitch2 == ("02_lobby" as string))
                 {
                     Application.LoadLevel(("01_title" as string));
                 }
                 else
                 {
                     if (tmpswitch2 == ("03_ingame" as string))
                     {
                         // Leaves the game scene straight away through LoadLevel, with no
                         // transition effect or confirmation in this method.
                         Application.LoadLevel(("02_lobby" as string));
                     }
                     else
                     {
                         if (tmpswitch2 == ("04_result" as string))
                         {
                             Application.LoadLevel(("02_lobby" as string));
                         }
                         else
                         {
                             if (tmpswitch2 == ("05_setting" as string))
                             {
                                 Application.LoadLevel(("02_lobby" as string));
                             }
                             else
                             {
                                 if (tmpswitch2 == ("06_credit" as string))
                                 {
                                     Application.LoadLevel(("02_lobby" as string));
                                 }
                                 else
                                 {
                                     if (tmpswitch2 == ("07_gallery" as string))
                                     {
                                         Application.LoadLevel(("02_lobby" as string));
                                     }
                                     else
                                     {
                                         if (tmpswitch2 == ("08_resultGallery" as string))
                                         {
                                             Application.LoadLevel(("02_lobby" as string));
                                         }
                                         else
                                         {
                                             // A name that matches none of these branches falls
                                             // through, and Escape does nothing in that scene.
                                             if (tmpswitch2 == ("09_allClear" as string))
                                             {
                                                 Application.LoadLevel(("02_lobby" as string));
                                             }
                                         }
                                     }
                                 }
                             }
                         }
                     }
                 }
             }
         }
     }
 }
