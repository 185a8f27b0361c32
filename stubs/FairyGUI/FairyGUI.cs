// Stand-in for FairyGUI, which can't run here: only the members the game's panels call.
// UIPackage.CreateObject builds a component from its plain XML view (src/views); transitions are timed by the engine stand-in's frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using UnityEngine;

namespace FairyGUI
{
	public delegate void PlayCompleteCallback ();
	public delegate void EventCallback0 ();

	public class GObject
	{
		public string name;
		public bool visible = true;
		public string text;
		public GLoader asLoader => this as GLoader;
		public GGraph asGraph => this as GGraph;
		public GComponent asCom => this as GComponent;
		public GButton asButton => this as GButton;
	}

	public class GLoader : GObject
	{
		public string icon;
	}

	public class GGraph : GObject
	{
		public GoWrapper nativeObject;

		public void SetNativeObject (GoWrapper obj)
		{
			nativeObject = obj;
		}
	}

	public class GoWrapper
	{
		public GameObject wrapTarget;
		public Vector3 position;

		public GoWrapper (GameObject go)
		{
			wrapTarget = go;
		}

		public void SetPosition (float x, float y, float z)
		{
			position = new Vector3(x, y, z);
		}
	}

	public class GComponent : GObject
	{
		public int sortingOrder;
		internal List<GObject> children = new List<GObject>();
		internal List<Transition> transitions = new List<Transition>();

		public GObject GetChild (string name) => children.Find(c => c.name == name);
		public Transition GetTransition (string name) => transitions.Find(t => t.name == name);
	}

	public class GButton : GComponent
	{
		public EventListener onClick = new EventListener();
	}

	public class EventListener
	{
		EventCallback0 callbacks;

		public void Add (EventCallback0 callback)
		{
			callbacks += callback;
		}

		public void Call ()
		{
			callbacks?.Invoke();
		}
	}

	public class Transition
	{
		public string name;
		public float duration;
		public float timeScale = 1;

		public void Play (PlayCompleteCallback onComplete)
		{
			TransitionPlayer player = new GameObject("Transition " + name).AddComponent<TransitionPlayer>();
			player.transition = this;
			player.onComplete = onComplete;
		}
	}

	class TransitionPlayer : MonoBehaviour
	{
		public Transition transition;
		public PlayCompleteCallback onComplete;
		float elapsed;

		void Update ()
		{
			// Unlike FairyGUI, nothing is animated; completion fires once the summed unscaled
			// time, times timeScale, reaches duration.
			elapsed += Time.unscaledDeltaTime * transition.timeScale;
			if (elapsed >= transition.duration)
			{
				Destroy(gameObject);
				onComplete?.Invoke();
			}
		}
	}

	public static class UIPackage
	{
		public static GObject CreateObject (string pkgName, string resName)
		{
			GComponent com = new GComponent();
			com.name = resName;
			// Views here come from XML files under the app's views folder, not from a FairyGUI
			// package, and the tree is flat. Only loader, graph and button tags get their own
			// types; any other tag becomes a plain GObject.
			foreach (XElement e in XElement.Load(Path.Combine(AppContext.BaseDirectory, "views", pkgName, resName + ".xml")).Elements())
			{
				if (e.Name == "transition")
				{
					com.transitions.Add(new Transition { name = (string)e.Attribute("name"), duration = (float)e.Attribute("duration") });
					continue;
				}
				GObject obj = e.Name == "loader" ? new GLoader() : e.Name == "graph" ? new GGraph() : e.Name == "button" ? new GButton() : new GObject();
				obj.name = (string)e.Attribute("name");
				obj.text = (string)e.Attribute("text");
				com.children.Add(obj);
			}
			return com;
		}
	}
}
