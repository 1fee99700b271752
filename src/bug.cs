/*
 * Controls a wandering bug icon in the game scene that drifts by physics pushes, flips between a
 * point mode and a paint mode on a timer, and leaves after a theme-dependent life. Start picks a
 * random mode and computes the timings. Update counts life down, applies the flips, and pushes the
 * body again each time a walk leg ends. A tap calls BtnBug, which either scores through
 * ingameController or drops a paint object and records the touch in userData.
 */
using UnityEngine;
using UnityEngine.UI;

public class bug : MonoBehaviour {
	private ingameController ingameController;
	private gameData gameData;
	private sound sound;
	private Animator anim;
	private userData userData;

	private Vector3 walkDirection;
	private float walkDuration;
	private float walkTimer;
	private bool isWalk;
	private float speed;
	private bool isPush;
	private float lifeTimer;
	private string bugMode;
	private float changeFirstTime;
	private float changeSecondTime;
	private int changeCount;

	public Sprite iconSpritePaint;
	public Sprite iconSpritePoint;
	public GameObject paintPrefab;
	public GameObject fxPointPrefab;

	void Start () {
		userData = GameObject.Find ("_var").GetComponent<userData> ();
		ingameController = GameObject.Find ("_mainController").GetComponent<ingameController> ();
		gameData = GameObject.Find ("_var").GetComponent<gameData> ();
		sound = GameObject.Find ("_sound").GetComponent<sound> ();
		anim = GetComponent<Animator> ();

		if (Random.value >= 0.5f) {//포인트 벌레
			bugMode = "point";
			GetComponent<Image>().sprite = iconSpritePoint;
		} else {//페인트 칠벌레
			bugMode = "paint";
			GetComponent<Image>().sprite = iconSpritePaint;
		}

		changeCount = 0;

		walkTimer = 0;
		SetWalkDuration();
		SetWalkDirection();

		isWalk = true;
		isPush = false;

		speed = 300;

		// Life is 15 - 0.25 × theme, so theme 4 gives 14. The first flip time works out to 9.0 for
		// every theme (14 × 0.6 + 0.6). The second is 6 - 0.25 × theme (5.0 at theme 4), so from
		// theme 24 on it is at or below zero.
		lifeTimer = 15 - gameData.PresentThemeId() * 0.25f;
		changeFirstTime = lifeTimer * 0.6f + gameData.PresentThemeId() * 0.15f;
		changeSecondTime = lifeTimer * 0.4f - gameData.PresentThemeId() * 0.15f;

		PushBug();

		sound.PlaySfxItemIconCreate ();
	}

	void Update () {
		lifeTimer -= Time.deltaTime;
		// changeCount lets each flip fire only once, and the else-if keeps both flips from firing
		// in the same frame. Each flip also swaps the sprite so the icon shows the current mode.
		if(lifeTimer < changeFirstTime && changeCount == 0){
			changeCount++;
			anim.Play ("bug_change");
			sound.PlaySfxBtnPoint ();

			if(bugMode == "point"){
				bugMode = "paint";
				GetComponent<Image>().sprite = iconSpritePaint;
			}else if(bugMode == "paint"){
				bugMode = "point";
				GetComponent<Image>().sprite = iconSpritePoint;
			}
		}else if(lifeTimer <= changeSecondTime && changeCount == 1){
			changeCount++;
			sound.PlaySfxBtnPoint ();
			anim.Play ("bug_change");

			if(bugMode == "point"){
				bugMode = "paint";
				GetComponent<Image>().sprite = iconSpritePaint;
			}else if(bugMode == "paint"){
				bugMode = "point";
				GetComponent<Image>().sprite = iconSpritePoint;
			}
		}


		// Once life runs out, the exit clip plays and the object is destroyed 0.25 s later; Update
		// keeps running during that delay.
		if(lifeTimer <= 0){
			anim.Play ("bug_out");
			Destroy(this.gameObject, 0.25f);
		}

		if (isWalk) {
			walkTimer += Time.deltaTime;
			// Each leg lasts 0.5 to 2.0 s. At its end a new direction is chosen and velocity is
			// zeroed, so the next push starts from rest.
			if(walkTimer >= walkDuration){
				SetWalkDuration();
				SetWalkDirection();
				//감속
				GetComponent<Rigidbody> ().velocity = new Vector3 (0, 0, 0);

				isPush = true;
				walkTimer = 0;
			}
		}

		// The push waits until velocity is within ±0.005 on both x and y. Since velocity was just
		// zeroed above, this normally passes in the same frame.
		if (isPush) {
			print ("///// velocity : " + GetComponent<Rigidbody> ().velocity);
			if (GetComponent<Rigidbody> ().velocity.x <= 0.005f && GetComponent<Rigidbody> ().velocity.x >= -0.005f
				&& GetComponent<Rigidbody> ().velocity.y <= 0.005f && GetComponent<Rigidbody> ().velocity.y >= -0.005f) {
				print ("==============================");
				GetComponent<Rigidbody> ().velocity = new Vector3 (0,0,0);
				PushBug();
				isPush = false;
			}
		}
	}

	/// <summary>
	/// Applies walkDirection scaled by speed 300 as a force, so each axis gets at most 0.9 × 300 =
	/// 270.
	/// </summary>
	public void PushBug(){

		//최종 변환 벡터.
		GetComponent<Rigidbody> ().AddForce (walkDirection * speed);
	}

	//속도 변화 주기.
	public void SetWalkDuration(){
		walkDuration = Random.Range (0.5f, 2.0f);
	}
	//이동방향 설정.
	public void SetWalkDirection(){
		int xCount;
		int yCount;
		xCount = 0;
		yCount = 0;

		// Inside the half-screen box around the origin, any direction is allowed. Outside it, each
		// axis is steered back toward the center, or left at zero if the bug is not near that
		// edge.
		if (GetComponent<RectTransform> ().localPosition.x <= Screen.width / 2
		    && GetComponent<RectTransform> ().localPosition.x >= Screen.width / 2 * -1
		    && GetComponent<RectTransform> ().localPosition.y <= Screen.height / 2
		    && GetComponent<RectTransform> ().localPosition.y >= Screen.height / 2 * -1) {
			walkDirection = new Vector3 (Random.Range(-0.9f, 0.9f), Random.Range(-0.9f, 0.9f), 0);
		} else {
			// Example on a 1080 × 1920 screen: at (600, 0), x is at least 540 - 150 = 390, so
			// xCount is -1. y lies within ±760, so yCount is 0, and the bug moves only left.
			if (GetComponent<RectTransform> ().localPosition.x >=  Screen.width / 2 - 150) {
				xCount = -1;
			} else if (GetComponent<RectTransform> ().localPosition.x <= Screen.width / 2 * -1 + 150) {
				xCount = 1;
			}

			if (GetComponent<RectTransform> ().localPosition.y >=  Screen.height / 2 - 200) {
				yCount = -1;
			} else if (GetComponent<RectTransform> ().localPosition.y <= Screen.height / 2 * -1 + 200) {
				yCount = 1;
			}
			walkDirection = new Vector3 (Random.Range(0, 0.9f) * xCount, Random.Range(0, 0.9f) * yCount, 0);
		}

		print("//////////// walkDirection : " + walkDirection);
	}

	public void BtnBug(){
		print ("bug touched!!!!!!!!!!!!!!!!!!!!!!");
		if(bugMode == "point"){
			GameObject fxPoint = Instantiate (fxPointPrefab, new Vector3 (0, 0, 0), Quaternion.identity)as GameObject;
			fxPoint.transform.position = this.gameObject.transform.position;
			fxPoint.transform.localScale = new Vector3 (0.2f, 0.2f, 0.2f);

			sound.PlaySfxBtnPoint();
			ingameController.GetBug ();
			// Removing the Button stops further taps during the 0.5 s boom clip, so GetBug is
			// called once per bug.
			Destroy (GetComponent<Button> ());

			anim.Play("bug_boom");
			Destroy (this.gameObject, 0.5f);
		}else if(bugMode == "paint"){
			// Each paint tap is counted in userData before the paint object is created.
			userData.SetPaintTouchCount(userData.PaintTouchCount() + 1);
			GameObject paint = Instantiate (paintPrefab, new Vector3 (0, 0, 0), Quaternion.identity )as GameObject;
			paint.GetComponent<RectTransform> ().SetParent (GameObject.Find ("bugLayer").GetComponent<RectTransform> ());
			// SetParent keeps the world transform, so the scale is reset to 1 after re-parenting
			// under bugLayer, and the bug's local position is then copied.
			paint.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
			paint.GetComponent<RectTransform> ().localPosition = this.gameObject.GetComponent<RectTransform> ().localPosition;
			paint.name = "paint";

			sound.PlaySfxBtnPaint ();

			Destroy (this.gameObject);
		}
	}
}
