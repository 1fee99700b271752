/*
 * Counts a play timer down from gameConfig.TimerMax while isPlay is set and shrinks timerGage's x
 * scale to the fraction left. It turns the gauge red once the value is at or below 20%, and it
 * reports time-over to ingameController once. The timer starts paused until SetIsPlay(true).
 * Penalties and TimerReset change timerValue directly.
 */
using UnityEngine;
 using System;
 using UnityEngine.UI;
 [System.Serializable]
 public class ingameTimer : MonoBehaviour
 {
     private gameConfig gameConfig;
     private ingameController ingameController;
     private Single timerValue;
     private bool isPlay;
     public GameObject timerGage;
     private bool isTimerRed;
     private bool timeOver;
     public virtual void Start()
     {
         this.gameConfig = GameObject.Find(("_var" as string)).GetComponent<gameConfig>();
         this.ingameController = GetComponent<ingameController>();
         timerValue = this.gameConfig.TimerMax();
         isTimerRed = false;
         timeOver = false;
     }
     public virtual void Update()
     {
         if (isPlay)
         {
             timerValue -= Time.deltaTime;
             float tmpfloat32 = 0;
             Vector3 tmp29 = timerGage.transform.localScale;
             // With TimerMax 60 and 15 seconds left, the scale is 0.25. The value is not clamped,
             // so a frame that overshoots zero gives a small negative scale.
             tmpfloat32 = (timerValue / this.gameConfig.TimerMax());
             float tmp32 = tmpfloat32;
             tmp29.x = tmp32;
             timerGage.transform.localScale = tmp29;
             if (!(timerValue > 0))
             {
                 if (!timeOver)
                 {
                     timeOver = true;
                     TimeOver();
                     isPlay = false;
                 }
             }
         }

         // These checks run even while paused, so a penalty or TimerReset still triggers the red
         // colour and time-over on the next frame.
         if (!isTimerRed)
         {
             if (!(timerValue > (this.gameConfig.TimerMax() * 0.2f)))
             {
                 isTimerRed = true;
                 TimerRed();
             }
         }

         if (!(timerValue > 0))
         {
             // timeOver latches, so TimeOver fires at most once per component lifetime, whichever
             // of the two checks reaches it first.
             if (!timeOver)
             {
                 timeOver = true;
                 TimeOver();
                 isPlay = false;
             }
         }
     }
     public virtual void TimerRed()
     {
         // Looks up the gauge by name rather than using timerGage. Vector4 converts implicitly to
         // Color.
         GameObject.Find(("timerGage" as string)).GetComponent<Image>().color = new Vector4(1, 0, 0, 1);
     }
     public virtual void SetIsPlay(bool boolValue)
     {
         isPlay = boolValue;
     }
     public virtual void TimeOver()
     {
         this.ingameController.TimeOver();
     }
     public virtual Single TimerValue()
     {
         return timerValue;
     }
     public virtual void TimerReset()
     {
         timerValue = 0;
     }
     public virtual void DecreaseTimerValue(Single penaltyValue)
     {
         // Clamps at zero: a 5-second penalty with 3 seconds left gives 0, and time-over follows
         // on the next Update.
         timerValue -= penaltyValue;
         if (!(timerValue > 0))
         {
             timerValue = 0;
         }
     }
 }
