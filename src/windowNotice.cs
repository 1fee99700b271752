/*
 * Animates a notice window in on start. The submit button plays "out" and destroys the window 0.4
 * seconds later.
 */
using UnityEngine;
 using System;
 using UnityEngine.UI;
 [System.Serializable]
 public class windowNotice : MonoBehaviour
 {
     private Animator anim;
     public virtual void Awake()
     {
         anim = GetComponent<Animator>();
     }
     public virtual void Start()
     {
         anim.Play(("in" as string));
     }
     public virtual void BtnSubmit()
     {
         Out();
     }
     public virtual void Out()
     {
         anim.Play(("out" as string));
         // The delay lets the "out" animation play before the object is removed.
         Destroy(gameObject, 0.4f);
     }
 }
