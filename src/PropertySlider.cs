/*
 * Draws one stat as two NGUI sliders, a current bar and a later bar, each a fraction of a max
 * value, plus a number label. SetPropertySlider either sets these at once or, with needClear
 * false, stores targets and a rate. Update then uses that rate to grow the current bar first and
 * the later bar after it.
 */
using UnityEngine;

public class PropertySlider : MonoBehaviour
{
	public UISlider currentPropertySlider;
	public UISlider laterPropertySlider;
	public UISprite propertyNameType;
	public UILabel valueText;

	/// <summary>
	/// Cached bar fractions and the shown number. They persist between calls and are the start
	/// points of the next animation.
	/// </summary>
	float currentSliderValue;
	float laterSliderValue;
	float currentValueToShow;

	float currentTargetValue;
	float laterTargetValue;
	float currentValueTarget;

	bool valueChanged;
	float targetSpeed;

	bool isPlayerPro;

	/// <summary>
	/// Seconds a normal transition takes; a transition that ends at a full current bar takes twice
	/// as long.
	/// </summary>
	float speed = 0.5f;
	// Use this for initialization
	void Start ()
	{
	}

	public void SetPropertySlider(PropertyEnum.PropertyType pet, int current = 0, int later = 0, int max = 0, bool needClear = true, bool isPlayerProp = false)
	{
		InitValue();
		// A zero max becomes 1 so the divisions below never divide by zero.
		if (max == 0)
			max = 1;

		isPlayerPro = isPlayerProp;

		propertyNameType.spriteName = PropertyEnum.SetPropertyTypeImg(pet);
		if (needClear)
		{
			valueChanged = false;
			if (isPlayerProp)
			{
				// For a player stat already at max, only the later bar is drawn, and it is full.
				// For example, current 300 with max 300 gives a current bar of 0 and a later bar
				// of 1.
				if (current == max)
				{
					currentPropertySlider.sliderValue = 0;
					laterPropertySlider.sliderValue = (float)(current)/(float)max;

					currentSliderValue = currentPropertySlider.sliderValue;
					laterSliderValue = laterPropertySlider.sliderValue;

					// When current is zero, the label prints the later value instead.
					if (current == 0)
					{
						valueText.text = later.ToString();
					}
					else
					{
						currentValueToShow = current;
						valueText.text = current.ToString();
					}

				}
				else
				{
					currentPropertySlider.sliderValue = (float)(current)/(float)max;
					laterPropertySlider.sliderValue = (float)(later)/(float)max;

					currentSliderValue = currentPropertySlider.sliderValue;
					laterSliderValue = laterPropertySlider.sliderValue;

					if (current == 0)
					{
						valueText.text = later.ToString();
					}
					else
					{
						currentValueToShow = current;
						valueText.text = current.ToString();
					}
				}
			}
			else
			{
				currentPropertySlider.sliderValue = (float)(current)/(float)max;
				laterPropertySlider.sliderValue = (float)(later)/(float)max;

				currentSliderValue = currentPropertySlider.sliderValue;
				laterSliderValue = laterPropertySlider.sliderValue;

				if (current == 0)
				{
					valueText.text = later.ToString();
				}
				else
				{
					currentValueToShow = current;
					valueText.text = current.ToString();
				}
			}
		}
		else
		{
			currentTargetValue = (float)(current)/(float)max;
			laterTargetValue = (float)(later)/(float)max;
			currentValueTarget = current;

			// The rate is bar distance per second. For example, moving from 0.2 to a target of 0.6
			// gives 0.8 per second, which arrives in 0.5 seconds.
			targetSpeed = ((float)currentTargetValue - currentSliderValue)/speed;


			if (currentTargetValue == 1)
			{
				targetSpeed = ((float)currentTargetValue - currentSliderValue)/(speed * 2);
			}
			// If the current bar does not move, the rate comes from the later bar's distance, so
			// that segment still animates.
			if (targetSpeed == 0 && laterTargetValue > laterSliderValue)
			{
				targetSpeed = (laterTargetValue - laterSliderValue)/speed;
			}
			valueChanged = true;
		}

	}
	// Update is called once per frame
	void Update ()
	{
		if (valueChanged)
		{
			if (currentSliderValue <= currentTargetValue)
			{
				currentSliderValue += Time.deltaTime * targetSpeed;
				// The shown number climbs at 500 times the bar rate and is snapped to the exact
				// target value when the bar arrives.
				currentValueToShow += Time.deltaTime * targetSpeed * 500;

				if (currentSliderValue >= currentTargetValue)
				{
					currentSliderValue = currentTargetValue;
					currentValueToShow = currentValueTarget;

					if (isPlayerPro)
					{
						// A player stat that reaches a full bar ends with the later bar full and
						// the current bar hidden, matching the instant at-max layout.
						if (currentTargetValue == 1)
						{
							currentPropertySlider.sliderValue = 0;
							laterPropertySlider.sliderValue = currentTargetValue;
							valueText.text = ((int)currentValueToShow).ToString();
							valueChanged = false;
							return;
						}
					}
					
				}
				currentPropertySlider.sliderValue = currentSliderValue;
				valueText.text = ((int)currentValueToShow).ToString();
				laterPropertySlider.sliderValue = laterSliderValue;
			}
			
			// The later bar grows only after the current bar has reached its target, and it uses
			// the same rate.
			if (currentSliderValue >= currentTargetValue)
			{
				laterSliderValue += Time.deltaTime * targetSpeed;
				
				if (laterSliderValue >= laterTargetValue)
				{
					laterSliderValue = laterTargetValue;
					valueChanged = false;
				}
				laterPropertySlider.sliderValue = laterSliderValue;
			}

		}
	}

	/// <summary>
	/// Zeroes the visible bars but not the cached fields, so an animated update starts from the
	/// values left by the previous call.
	/// </summary>
	void InitValue()
	{
		currentPropertySlider.gameObject.SetActive(true);
		laterPropertySlider.gameObject.SetActive(true);
		currentPropertySlider.sliderValue = 0;
		laterPropertySlider.sliderValue = 0;
	}
}
