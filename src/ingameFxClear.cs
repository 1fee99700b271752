/*
 * Slides a chosen UI icon toward its parent's origin. Once the icon has settled there and at least
 * 1.5 seconds have passed, it loads the "04_result" scene. SetFxIcon must run before IconToCenter,
 * because Update reads iconObj on every frame once isCenter is set. The chosen icon is the last
 * object tagged "btnIcon" whose btnIcon component reports IsIncorrect. The timer only advances
 * while the move is active.
 */
using UnityEngine;
 using System.Linq;
 using System;
 [System.Serializable]
 public class ingameFxClear : MonoBehaviour
 {
     private bool isCenter;
     private GameObject iconObj;
     private Single timer;
     public virtual void Start()
     {
         // Start clears isCenter and the timer, so a call to IconToCenter made before Start would
         // be undone here.
         isCenter = false;
         timer = 0;
     }
     public virtual void SetFxIcon()
     {
         GameObject[] contents = null;
         // An empty result leaves the loop unrun and iconObj unchanged.
         contents = GameObject.FindGameObjectsWithTag(("btnIcon" as string));
         GameObject content = null;
         {
             int i = 0;
             GameObject[] items = contents;
             for (; i < items.Length; i++)
             {
                 var item = items[i];
                 content = ((GameObject)item);
                 // There is no break, so when several icons match, the one later in the array
                 // wins.
                 if (content.GetComponent<btnIcon>().IsIncorrect())
                 {
                     iconObj = content;
                 }
             }
         }
         print(String.Concat("////////////////////// ", iconObj));
     }
     public virtual void Update()
     {
         if (isCenter)
         {
             timer += Time.deltaTime;
             float tmpfloat9 = 0;
             Vector3 tmp22 = iconObj.GetComponent<RectTransform>().localPosition;
             // Each frame multiplies x and y by 0.945, so the offset shrinks per frame rather than
             // per second: from x = 100 it takes about 122 frames to fall inside 0.1.
             tmpfloat9 = (iconObj.GetComponent<RectTransform>().localPosition.x * 0.945f);
             float tmp9 = tmpfloat9;
             tmp22.x = tmp9;
             iconObj.GetComponent<RectTransform>().localPosition = tmp22;
             float tmpfloat10 = 0;
             Vector3 tmp23 = iconObj.GetComponent<RectTransform>().localPosition;
             tmpfloat10 = (iconObj.GetComponent<RectTransform>().localPosition.y * 0.945f);
             float tmp10 = tmpfloat10;
             tmp23.y = tmp10;
             iconObj.GetComponent<RectTransform>().localPosition = tmp23;
             // These nested checks require both coordinates to lie within ±0.1 and the timer to
             // reach 1.5 seconds. Until all hold, the shrinking goes on each frame.
             if (!(iconObj.GetComponent<RectTransform>().localPosition.x > 0.1f))
             {
                 if (!(iconObj.GetComponent<RectTransform>().localPosition.x < -0.1f))
                 {
                     if (!(iconObj.GetComponent<RectTransform>().localPosition.y > 0.1f))
                     {
                         if (!(iconObj.GetComponent<RectTransform>().localPosition.y < -0.1f))
                         {
                             if (!(timer < 1.5f))
                             {
                                 // isCenter is cleared before the scene load so that later frames
                                 // neither move the icon nor call CenterComplete again. The snap
                                 // to exactly zero removes the leftover fraction.
                                 isCenter = false;
                                 Int32 tmpfloat25 = 0;
                                 Vector3 tmp18 = iconObj.GetComponent<RectTransform>().localPosition;
                                 tmp18.x = tmpfloat25;
                                 iconObj.GetComponent<RectTransform>().localPosition = tmp18;
                                 Int32 tmpfloat26 = 0;
                                 Vector3 tmp19 = iconObj.GetComponent<RectTransform>().localPosition;
                                 tmp19.y = tmpfloat26;
                                 iconObj.GetComponent<RectTransform>().localPosition = tmp19;
                                 CenterComplete();
                             }
                         }
                     }
                 }
             }
         }
     }
     public virtual void IconToCenter()
     {
         isCenter = true;
     }
     public virtual void CenterComplete()
     {
         Application.LoadLevel(("04_result" as string));
     }
 }
