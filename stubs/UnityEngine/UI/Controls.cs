// Stand-in for Unity's UnityEngine.UI controls (Selectable, Button, Toggle, ToggleGroup, InputField): they hold their values; Press() is the stand-in's tap.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour
	{
		public enum Transition { ColorTint, Animation }
		public bool interactable = true;
		public Transition transition = Transition.ColorTint;

		// Also false when an enabled CanvasGroup above says so.
		public bool IsInteractable()
		{
			if (!interactable)
				return false;
			for (Transform t = transform; t != null; t = t.parent)
			{
				var group = t.GetComponent<CanvasGroup>();
				if (group != null && group.enabled && !group.interactable)
					return false;
			}
			return true;
		}

		// Nothing holds a selection here: no focus is drawn.
		public void Select() { }
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		// Stand-in only: a tap; clicks only when active, enabled and interactable.
		public bool Press()
		{
			if (!isActiveAndEnabled || !IsInteractable())
				return false;
			onClick.Invoke();
			return true;
		}
	}

	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();
		bool on;
		ToggleGroup toggleGroup;

		public ToggleGroup group
		{
			get => toggleGroup;
			set
			{
				if (toggleGroup != null)
					toggleGroup.UnregisterToggle(this);
				toggleGroup = value;
				if (value != null)
				{
					value.RegisterToggle(this);
					if (on && isActiveAndEnabled)
						value.NotifyToggleOn(this);
				}
			}
		}

		// A copy made by Instantiate joins its group here.
		void OnEnable()
		{
			if (toggleGroup != null)
				toggleGroup.RegisterToggle(this);
		}

		// Setting raises onValueChanged only on a change; in a group the last one on cannot go off.
		public bool isOn
		{
			get => on;
			set
			{
				if (on == value)
					return;
				on = value;
				if (toggleGroup != null && isActiveAndEnabled && (on || !toggleGroup.AnyTogglesOn()))
				{
					on = true;
					toggleGroup.NotifyToggleOn(this);
				}
				onValueChanged.Invoke(on);
			}
		}

		// Stand-in only: a tap flips the toggle.
		public bool Press()
		{
			if (!isActiveAndEnabled || !IsInteractable())
				return false;
			isOn = !isOn;
			return true;
		}
	}

	public class ToggleGroup : UIBehaviour
	{
		List<Toggle> toggles = new List<Toggle>();
		public void RegisterToggle(Toggle toggle) { if (!toggles.Contains(toggle)) toggles.Add(toggle); }
		public void UnregisterToggle(Toggle toggle) { toggles.Remove(toggle); }
		public bool AnyTogglesOn() => toggles.Exists(t => t != null && t.isOn);
		public void NotifyToggleOn(Toggle toggle)
		{
			foreach (var t in toggles.ToArray())
				if (t != toggle && t != null)
					t.isOn = false;
		}
	}

	public class InputField : Selectable
	{
		public string text = "";
	}
}
