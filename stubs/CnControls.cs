// Small working replacement for the CnControls joystick input: on-screen sticks give named axes, and
// with no stick on screen an axis is read from Input.
using System.Linq;
using UnityEngine;

namespace CnControls
{
	public class SimpleJoystick : MonoBehaviour
	{
		public string HorizontalAxisName = "Horizontal", VerticalAxisName = "Vertical";
		float x, y;

		/// <summary>The finger drags the stick; each axis is its offset from the centre, -1 to 1.</summary>
		public void Drag(Vector3 offset)
		{
			x = Mathf.Clamp(offset.x, -1, 1);
			y = Mathf.Clamp(offset.y, -1, 1);
		}

		internal float? Axis(string name) => name == HorizontalAxisName ? x : name == VerticalAxisName ? y : (float?)null;
	}

	public static class CnInputManager
	{
		public static float GetAxis(string axisName)
		{
			float? stick = PlayerLoop.Behaviours().OfType<SimpleJoystick>().Where(s => s.Live).Select(s => s.Axis(axisName)).FirstOrDefault(v => v != null);
			return stick ?? Input.GetAxis(axisName);
		}
	}
}
