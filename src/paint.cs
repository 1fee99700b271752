/*
 * Tints its UI Image with one of three colours picked at random on start, and destroys its
 * GameObject five seconds later.
 */
using UnityEngine;
 using System;
 using UnityEngine.UI;
 [System.Serializable]
 public class paint : MonoBehaviour
 {
     private Single timer;
     private Int32 colorId;
     public virtual void Start()
     {
         timer = 5;
         // The integer Range excludes its maximum, so colorId is 0, 1 or 2 and exactly one of the
         // branches below applies.
         colorId = UnityEngine.Random.Range(0, 3);
         if (colorId == 0)
         {
             GetComponent<Image>().color = new Vector4(1, 0.9f, 0.05f, 1);
         }
         else
         {
             if (colorId == 1)
             {
                 GetComponent<Image>().color = new Vector4(0.98f, 0.4f, 0.05f, 1);
             }
             else
             {
                 if (colorId == 2)
                 {
                     GetComponent<Image>().color = new Vector4(0.3f, 0.9f, 0.9f, 1);
                 }
             }
         }
     }
     public virtual void Update()
     {
         // Counts down with scaled deltaTime, so a timeScale of 0 would keep the object alive.
         timer -= Time.deltaTime;
         if (!(timer > 0))
         {
             UnityEngine.Object.Destroy(gameObject);
         }
     }
 }
