/*
 * Grows this object's Image from zero scale, adding growthSpeed times frame time to textGrowDelay
 * each frame and using that as uniform scale until it passes growthLimit. It then sets
 * growthComplete false to stop. ResetPulse zeroes both textGrowDelay and the scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class PulseCommand : MonoBehaviour
{
	public float growthLimit = 1.2f;
	public bool growthComplete = true;
	public float textGrowDelay;
	public float growthSpeed = 2f;
	private Image image;

	private void Awake()
	{
		image = gameObject.GetComponent<Image>();
		image.transform.localScale = Vector3.zero;
	}

	public void Update()
	{
		Pulse();
	}

	void Pulse()
	{
		if (growthComplete)
		{
			textGrowDelay += growthSpeed * Time.deltaTime;
			if (textGrowDelay <= growthLimit)
			{
				image.transform.localScale = new Vector3(1f, 1f, 1f) * textGrowDelay;
			}
			else
			{
				growthComplete = false;
			}
		}
	}

	public void ResetPulse()
	{
		textGrowDelay = 0f;
		image.transform.localScale = Vector3.zero;
	}
}
