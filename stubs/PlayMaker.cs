// Stand-in for PlayMaker's state machines: Fsm.Event(name) records the event and runs what the scene
// attached to it (the part of the state machine that the scripts leave to it).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	public class Fsm
	{
		public string name = "FSM";
		public List<string> events = new List<string>();
		public Dictionary<string, Action> actions = new Dictionary<string, Action>();
		public static List<string> all = new List<string>();

		public void Event(string eventName)
		{
			events.Add(eventName);
			all.Add(name + ":" + eventName);
			if (actions.TryGetValue(eventName, out Action a)) a();
		}

		// Attaches what the state machine does on an event.
		public void On(string eventName, Action a)
		{
			actions[eventName] = actions.TryGetValue(eventName, out Action before) ? before + a : a;
		}
	}
}

public class PlayMakerFSM : MonoBehaviour
{
	public HutongGames.PlayMaker.Fsm Fsm = new HutongGames.PlayMaker.Fsm();
	public string FsmName { get { return Fsm.name; } set { Fsm.name = value; } }
	protected internal override void Cloned()
	{
		base.Cloned();
		Fsm = new HutongGames.PlayMaker.Fsm { name = Fsm.name, actions = new Dictionary<string, Action>(Fsm.actions) };
	}
}
