using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace CnControls
{
	//Class for creating two sensetive vertical and horizontal axes
	//to control your characters and other stuff with the mobile joystick	
	public class SensitiveJoystick : SimpleJoystick
	{
		//Change this curve to any way you want
		//In the way that response to the joystick pocket movings
		public AnimationCurve SensitivityCurve = new AnimationCurve (
			                                        new Keyframe (0, 0, 1, 1),
			                                        new Keyframe (1, 1, 1, 1));
		public override void OnDrag (PointerEventData eventData)
		{
			// The base call writes the raw axis values first. They are then reshaped here, so this
			// must stay after it.
			base.OnDrag (eventData);
			float horizontal = HorizintalAxis.Value;
			float vertical = VerticalAxis.Value;
			// The curve is applied to the magnitude only, so one curve serves both directions. For
			// example, -0.5 becomes -1 * Evaluate(0.5).
			float horizontalSign = Mathf.Sign(horizontal);
			float verticalSign = Mathf.Sign(vertical);
			HorizintalAxis.Value = horizontalSign * SensitivityCurve.Evaluate(horizontalSign * horizontal);
			VerticalAxis.Value = verticalSign * SensitivityCurve.Evaluate(verticalSign * vertical);
		}
	}
}
