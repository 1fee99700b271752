/*
 * Plays an "in" animation on start. SelfDestroy plays "out" and removes the object 0.4 seconds
 * later, which gives the exit animation that long to show.
 */
using UnityEngine;
 using System;
 using UnityEngine.UI;
 [System.Serializable]
 public class loading : MonoBehaviour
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
     public virtual void SelfDestroy()
     {
         anim.Play(("out" as string));
         Destroy(gameObject, 0.4f);
     }
 }
