// The typed commands of the start (tap, call, key, wait, type, pause, resume, show, quit); tests drive the game through them too.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Turns one text line into an action on the running scene through Engine. Names match only objects
/// that are active in the hierarchy and, for behaviours, enabled. A failure is written to the
/// output as an "error:" line and is not thrown to the caller.
/// </summary>
public class Commands
{
	readonly TextWriter output;

	public Commands(TextWriter output)
	{
		this.output = output;
	}

	/// <summary>Runs one command line; false once the player quits.</summary>
	public bool Execute(string line)
	{
		// Null separators split on any whitespace, and RemoveEmptyEntries drops the gaps, so "
		// tap   Play " gives the two words "tap" and "Play".
		string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return true;
		// The trimmed line starts with the first word, so cutting that length off leaves the
		// arguments with their inner spacing intact: for "type Name hello  world", rest is "Name
		// hello  world" and the typed text keeps its double space.
		string rest = words.Length > 1 ? line.Trim().Substring(words[0].Length).Trim() : "";
		try
		{
			switch (words[0])
			{
			// Commands that act on objects run inside Engine.Call and are followed by one
			// Engine.Frame; pause and show advance no frame.
			case "tap": Engine.Call(() => Tap(rest)); Engine.Frame(); break;
			case "call": Engine.Call(() => Call(words.Skip(1).ToArray())); Engine.Frame(); break;
			// Enum.Parse is case-sensitive here, so the key must be spelled exactly as the KeyCode
			// member; an unknown name throws and is reported below.
			case "key": Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest)); Engine.Frame(); break;
			// Invariant culture makes "0.5" mean half a second whatever the machine's locale.
			case "wait": Engine.Run(float.Parse(rest, System.Globalization.CultureInfo.InvariantCulture)); break;
			// A type command with no field name throws on words[1], and that ends up as an error
			// line.
			case "type": Engine.Call(() => Type(words[1], rest.Substring(words[1].Length).Trim())); Engine.Frame(); break;
			case "pause": Engine.Pause(true); break;
			case "resume": Engine.Pause(false); Engine.Frame(); break;
			case "show": Show(); break;
			case "quit": Engine.Call(Application.Quit); return false;
			default: output.WriteLine("unknown command: " + words[0]); break;
			}
		}
		catch (Exception e)
		{
			// Methods run through MethodInfo.Invoke wrap what they throw in
			// TargetInvocationException, so the inner message is shown instead of the wrapper's.
			output.WriteLine("error: " + (e is TargetInvocationException && e.InnerException != null ? e.InnerException : e).Message);
		}
		// A command can end the game indirectly, for instance through a called method, so the
		// engine's flag decides the result and not only the quit case.
		return !Engine.HasQuit;
	}

	static bool Active(Component c)
	{
		Behaviour b = c as Behaviour;
		// Components that are not Behaviours have no enabled flag, so they count as active
		// whenever their object is.
		return c != null && c.gameObject.activeInHierarchy && (b == null || b.enabled);
	}

	static T[] ActiveOf<T>() where T : Component
	{
		// The order of Engine.SceneObjects decides which match counts as the first one in Tap,
		// Type and Call.
		return Engine.SceneObjects.SelectMany(go => go.GetComponents<T>()).Where(Active).ToArray();
	}

	void Tap(string name)
	{
		// When a Button and a Toggle share a name, the Button is the one pressed.
		Button button = ActiveOf<Button>().FirstOrDefault(b => b.name == name);
		Toggle toggle = ActiveOf<Toggle>().FirstOrDefault(t => t.name == name);
		if (button == null && toggle == null)
			throw new ArgumentException("no active button or toggle named " + name);
		if (!(button != null ? button.Press() : toggle.Press()))
			throw new InvalidOperationException(name + " is not interactable");
	}

	void Type(string name, string text)
	{
		InputField field = ActiveOf<InputField>().FirstOrDefault(f => f.name == name);
		if (field == null)
			throw new ArgumentException("no active input field named " + name);
		field.text = text;
	}

	// TYPE.METHOD on the first active component of that type, or OBJECT:TYPE.METHOD on the named object's.
	void Call(string[] words)
	{
		// For "Menu:MenuController.Quiz", colon is 4 and dot is 19, giving object "Menu", type
		// "MenuController" and method "Quiz". Without a colon, colon is -1 and the type starts at
		// index 0. A word without a dot makes Substring throw, and that is reported as an error.
		int colon = words[0].IndexOf(':'), dot = words[0].LastIndexOf('.');
		string typeName = words[0].Substring(colon + 1, dot - colon - 1), methodName = words[0].Substring(dot + 1);
		Component[] candidates = colon < 0 ? ActiveOf<Component>() : Find(words[0].Substring(0, colon)).GetComponents<Component>().Where(Active).ToArray();
		// Only the component's own runtime type is compared, so naming a base class finds nothing.
		Component target = candidates.FirstOrDefault(c => c.GetType().Name == typeName || c.GetType().FullName == typeName);
		if (target == null)
			throw new ArgumentException("no active " + typeName);
		string[] args = words.Skip(1).ToArray();
		// The first method with this name and argument count wins. Private methods declared on
		// base classes are not returned by GetMethods, and between overloads of equal arity the
		// reflection order decides.
		MethodInfo method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
			.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
		if (method == null)
			throw new ArgumentException(typeName + " has no " + methodName + " taking " + args.Length + " arguments");
		object[] values = method.GetParameters().Select((p, i) => Parse(args[i], p.ParameterType)).ToArray();
		object result = method.Invoke(target, values);
		// An IEnumerator result is run as a coroutine on the target instead of being dropped
		// unstarted; if the target is not a MonoBehaviour, the routine is not run.
		if (result is System.Collections.IEnumerator routine && target is MonoBehaviour behaviour)
			behaviour.StartCoroutine(routine);
	}

	/// <summary>
	/// Converts one argument word to its parameter's type. A word that fails to convert throws
	/// before the method is invoked, so nothing of the call runs.
	/// </summary>
	static object Parse(string text, Type type)
	{
		if (type == typeof(string))
			return text;
		if (type.IsEnum)
			return Enum.Parse(type, text, true);
		if (type == typeof(GameObject))
			return Find(text);
		// The engine delivers nothing to a switched-off collider or behaviour.
		if (typeof(Component).IsAssignableFrom(type))
		{
			Component component = Find(text).GetComponent(type);
			// A missing component comes back as null, which Active rejects, so an absent component
			// and a switched-off one give the same error.
			if (!Active(component))
				throw new ArgumentException("no active " + type.Name + " on " + text);
			return component;
		}
		if (type == typeof(Collision2D))
			return new Collision2D(Find(text));
		if (type == typeof(PointerEventData))
			return new PointerEventData(null) { pointerDrag = Find(text) };
		// A tap at the screen position X,Y.
		if (type == typeof(BaseEventData))
		{
			// "640,360" gives the position (640, 360); fewer than two numbers throws
			// IndexOutOfRangeException.
			float[] xy = text.Split(',').Select(v => float.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
			return new PointerEventData(null) { position = new Vector2(xy[0], xy[1]) };
		}
		// Numbers and booleans such as "3", "2.5" or "true" are converted here, and invariant
		// culture keeps the decimal point a dot.
		return Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
	}

	// Tells apart objects of one name (clones), as show lists them.
	static string Label(GameObject go) { return go.name + "#" + go.GetInstanceID(); }

	static GameObject Find(string name)
	{
		// A plain name returns the first active match, while the name#id label printed by show
		// picks one clone exactly.
		GameObject found = Engine.SceneObjects.FirstOrDefault(go => go.activeInHierarchy && (go.name == name || Label(go) == name));
		if (found == null)
			throw new ArgumentException("no active object named " + name);
		return found;
	}

	void Show()
	{
		output.WriteLine("scene " + Application.loadedLevel + " " + Application.loadedLevelName);
		// Empty texts are skipped, and line breaks become " / " so that each entry stays on one
		// output line.
		foreach (Text text in ActiveOf<Text>().Where(t => !string.IsNullOrEmpty(t.text)))
			output.WriteLine("  text " + text.name + ": " + text.text.Replace("\n", " / "));
		// "(off)" marks a button whose Press would be refused.
		foreach (Button button in ActiveOf<Button>())
			output.WriteLine("  button " + button.name + (button.IsInteractable() ? "" : " (off)") + SpriteOf(button));
		foreach (Toggle toggle in ActiveOf<Toggle>())
			output.WriteLine("  toggle " + toggle.name + (toggle.isOn ? " on" : " off"));
		foreach (InputField field in ActiveOf<InputField>())
			output.WriteLine("  input " + field.name + ": " + field.text);
		foreach (DragGameObj drag in ActiveOf<DragGameObj>())
			output.WriteLine("  drag " + drag.name);
		// What a contact can reach, with the sprite that shows its kind.
		foreach (Collider2D collider in ActiveOf<Collider2D>())
			output.WriteLine("  contact " + Label(collider.gameObject) + SpriteOf(collider));
	}

	// The sprite the object's image shows, as a player sees it.
	static string SpriteOf(Component c)
	{
		Image image = c.GetComponent<Image>();
		return image != null && image.overrideSprite != null ? " " + image.overrideSprite.name : "";
	}
}
