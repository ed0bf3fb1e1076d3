/*
 * Animates the pause counter as an Image fill that drains while its parent grows, then refills
 * while the parent shrinks back. Each direction runs as a coroutine guarded by a flag.
 * StopAnimating clears both flags and stops both coroutines, so callers use it before starting a
 * new direction. Other code reaches the script through GetInstance and asks IsPauseEnded whether
 * the fill is empty.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PauseCounterAnimationScript : MonoBehaviour {
	private static PauseCounterAnimationScript instance;

	public float StepCount = 25f;
	
	public float AnimationTime = 5f;
	
	public float TargetMaxScale = 1.3f;
	
	private float currentTime = 5f;
	
	private float currentBarPosition = 1f;

	private Image img;

	private float step;

	private float scaleStep;
	
	private bool animateForeward;

	private bool animateBackward;

	private Transform counterTransform;
	
	void Awake () {
		instance = this;

		img = GetComponent<Image> ();

		counterTransform = gameObject.transform.parent.gameObject.transform;
	}

	// Use this for initialization
	void Start () {
		// With the defaults, step is 5 / 25 = 0.2 and scaleStep is (1.3 - 1) / 25 = 0.012.
		step = AnimationTime / StepCount;

		scaleStep = (TargetMaxScale - 1f) / StepCount;

		currentTime = AnimationTime;
	}

	IEnumerator AnimateForeward () {
		while (animateForeward){
			currentTime += step;
			currentBarPosition += 1f / (AnimationTime / step);
			img.fillAmount = currentBarPosition;

			counterTransform.localScale = new Vector3 (counterTransform.localScale.x - scaleStep, counterTransform.localScale.y - scaleStep, 1f);

			if(currentBarPosition >= 1f){
				currentBarPosition = 1f;
				counterTransform.localScale = new Vector3 (1f, 1f, 1f);
				break;
			}
			// Refilling waits a full step, 0.2 s by default, so it takes about four times as long
			// as draining.
			yield return new WaitForSeconds(step);
		}
	}

	IEnumerator AnimateBackward () {
		while (animateBackward){
			currentTime -= step;
			// 1 / (AnimationTime / step) equals 1 / StepCount, which is 0.04 by default. About 25
			// steps of 0.05 s each empty the bar in roughly 1.25 s, while the scale rises to 1.3.
			currentBarPosition -= 1f / (AnimationTime / step);
			img.fillAmount = currentBarPosition;

			counterTransform.localScale = new Vector3 (counterTransform.localScale.x + scaleStep, counterTransform.localScale.y + scaleStep, 1f);

			if(currentBarPosition <= 0f){
				currentBarPosition = 0f;
				counterTransform.localScale = new Vector3 (TargetMaxScale, TargetMaxScale, 1f);
				break;
			}
			yield return new WaitForSeconds(step / 4f);
		}
	}

	public static PauseCounterAnimationScript GetInstance () {
		return instance;
	}

	public void AnimatePauseForward () {
		animateForeward = true;
		StartCoroutine ("AnimateForeward");
 	}

	public void AnimatePauseBackward () {
		animateBackward = true;
		StartCoroutine ("AnimateBackward");
	}

	public void StopAnimating () {
		animateForeward = false;
		animateBackward = false;
		StopCoroutine ("AnimateForeward");
		StopCoroutine ("AnimateBackward");
	}

	public bool IsPauseEnded () {
		if(img.fillAmount <= 0f) {
			return true;
		}
		return false;
	}
}
