/*
 * Drives an item-point experience gauge used in both the lobby and in-game scenes. SetProgressBar
 * scales gageBar by the ratio of the user's current experience to the configured maximum. SetMask
 * swaps the mask sprite according to the scene. FxItemBarFull plays a full animation and, half a
 * second later, an increase animation. Awake fetches the data components from "_var" and the
 * Animator from an object named "itemPointExpProgressBar", so these objects must exist when this
 * component wakes.
 */
using UnityEngine;
 using System.Collections;
 using System.Collections.Generic;
 using System.Linq;
 using System;
 using Boo.Lang.Runtime;
 using UnityScript.Lang;
 using UnityEngine.UI;
 [System.Serializable]
 public class itemPointExpProgressBar : MonoBehaviour
 {
     private Animator anim;
     private gameConfig gameConfig;
     private userData userData;
     public GameObject gageBar;
     public Sprite maskIngame;
     public Sprite maskLobby;
     public virtual void Awake()
     {
         this.userData = GameObject.Find(("_var" as string)).GetComponent<userData>();
         this.gameConfig = GameObject.Find(("_var" as string)).GetComponent<gameConfig>();
         anim = GameObject.Find(("itemPointExpProgressBar" as string)).GetComponent<Animator>();
     }
     public virtual void Start()
     {
     }
     public virtual void SetMask()
     {
         // In scenes other than these two, the mask sprite is left unchanged.
         if (Application.loadedLevelName == ("02_lobby" as string))
         {
             GameObject.Find(("maskBar" as string)).GetComponent<Image>().sprite = maskLobby;
         }
         else
         {
             if (Application.loadedLevelName == ("03_ingame" as string))
             {
                 GameObject.Find(("maskBar" as string)).GetComponent<Image>().sprite = maskIngame;
             }
         }
     }
     /// <summary>
     /// This is a coroutine: it must be started with StartCoroutine, and a plain call runs none of
     /// its body.
     /// </summary>
     public virtual IEnumerator FxItemBarFull()
     {
         anim.Play(("fxPointBar_full" as string));
         yield return new WaitForSeconds(0.5f);
         FxItemBarIncrease();
     }
     public virtual void FxItemBarIncrease()
     {
         anim.Play(("fxPointBar_increasePoint" as string));
     }
     public virtual void SetProgressBar()
     {
         print(("++++++" as string) + this.gameConfig.ItemPointExpMax());
         Int32 maxValue = this.gameConfig.ItemPointExpMax();
         Int32 presentValue = this.userData.ItemPointExp();
         print(String.Concat("////////////// present Exp. : ", presentValue, "  max Exp : ", maxValue));
         // Zero or negative experience hides the bar entirely instead of scaling it to zero width.
         if (presentValue <= 0)
         {
             gageBar.SetActive(false);
         }
         else
         {
             gageBar.SetActive(true);
             // Uses float division, so 30 of 120 gives 0.25. The ratio is not clamped, so 150 of
             // 120 would give a scale of 1.25.
             float tmp29 = UnityBuiltins.parseFloat(presentValue) / UnityBuiltins.parseFloat(maxValue);
             Vector3 tmp16 = gageBar.transform.localScale;
             tmp16.x = tmp29;
             gageBar.transform.localScale = tmp16;
         }
     }
 }
