// Stand-in for Unity's UI components (UnityEngine.UI): they hold their state; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public float fillAmount = 1;
		public Color color = Color.white;
	}

	public class Text : Behaviour
	{
		public string text;
	}

	public class Button : Behaviour { }

	public class Slider : Behaviour
	{
		public float value;
	}

	public class Toggle : Behaviour
	{
		bool on;
		public readonly ToggleEvent onValueChanged = new ToggleEvent();

		/// <summary>A change calls the listeners with the new value.</summary>
		public bool isOn
		{
			get => on;
			set
			{
				if (on == value) return;
				on = value;
				onValueChanged.Invoke(value);
			}
		}

		public class ToggleEvent
		{
			readonly List<Action<bool>> listeners = new List<Action<bool>>();
			public void AddListener(Action<bool> call) => listeners.Add(call);
			internal void Invoke(bool value) => listeners.ForEach(l => l(value));
		}
	}
}
