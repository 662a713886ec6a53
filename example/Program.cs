// Plays the engine's part: builds the scene's objects, starts the scripts and clicks the buttons read from
// standard input, one click a line: a script's class name, then field=value pairs that set its public fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Object = UnityEngine.Object;

// Each entry gives an object's name, the component to add (null for none) and whether it is active
// at load; the ones not active at load are the ones each click's report lists once they are
// active.
var sceneObjects = new (string name, Type script, bool shown)[] {
	("GameManager", typeof(GameManager), true), ("AdMobObject", typeof(admob_script), true),
	("OptionMenu", null, false), ("AdsMenu", null, false), ("GameModeWindow", null, false), ("RateFX", null, false),
	("GameModeWindowBack", typeof(SpriteRenderer), true), ("Hint", typeof(Hint), false), ("Sound", typeof(AudioSource), true) };
// Holds the names that Value resolves. The two assets are never overwritten by LoadScene, so they
// outlive every reload.
var scene = new Dictionary<string, Object> { ["Click"] = new AudioClip { name = "Click" }, ["ModeSprite"] = new Sprite { name = "ModeSprite" } };
// Keeps one button per distinct input line, so repeating a line clicks the same button with its
// state kept; LoadScene empties it because a level load takes those objects away.
var buttons = new Dictionary<string, MonoBehaviour>();

// Rebuilds every scene object fresh, both at start and after a click has left the scene.
void LoadScene (){
	buttons.Clear();
	foreach (var (name, script, shown) in sceneObjects) {
		var gameObject = new GameObject(name);
		if (script != null) gameObject.AddComponent(script);
		gameObject.SetActive(shown);
		scene[name] = gameObject;
		}
	}

// Non-engine types are parsed with the invariant culture, so "0.5" reads the same in any locale.
// Engine types are looked up in scene by name. When the name is a GameObject and the field wants a
// component, the component of that type is taken: "soundSource=Sound" for a Transform field gives
// the Sound object's Transform. An unknown name throws.
object Value (Type type, string value){
	if (!typeof(Object).IsAssignableFrom(type)) return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
	return scene[value] is GameObject gameObject && type != typeof(GameObject) ? gameObject.GetComponent(type) : scene[value];
	}

LoadScene();
for (string line; (line = Console.ReadLine()) != null; ) {
	if (line.Trim() == "") continue;
	if (!buttons.TryGetValue(line, out var button)) {
		// "Arrow_Button_Handler functionName=Right Button groupNumber=1" splits into the class
		// name and the rest.
		var words = line.Trim().Split(' ', 2);
		var type = typeof(GameManager).Assembly.GetType(words[0]);
		button = buttons[line] = (MonoBehaviour)new GameObject(words[0]).AddComponent(type);
		// Strings are set to "" first so that fields the line leaves out are not null.
		foreach (var field in type.GetFields().Where(f => f.FieldType == typeof(string)))
			field.SetValue(button, "");
		// Splits only at a space followed by a word and '=', so values may hold spaces: the rest
		// above becomes "functionName=Right Button" and "groupNumber=1".
		foreach (var pair in Regex.Split(words.Length > 1 ? words[1] : "", @" (?=\w+=)").Where(p => p != "")) {
			var field = type.GetField(pair.Split('=')[0]);
			field.SetValue(button, Value(field.FieldType, pair.Substring(pair.IndexOf('=') + 1)));
			}
		// Start comes after the fields are set, so it sees them.
		button.SendMessage("Start");
		}
	button.StartCoroutine((IEnumerator)button.GetType().GetMethod("OnMouseDown").Invoke(button, null));
	// Frames run until no routine is left, so the click's whole effect is done before the report.
	while (Time.Frame()) { }
	// A level load empties the scene, and Find only sees active objects; reloading here gives the
	// next click its objects back.
	if (!GameObject.Find("GameManager")) LoadScene();

	var manager = (GameManager)Object.FindObjectOfType(typeof(GameManager));
	var shownObjects = sceneObjects.Where(o => !o.shown && ((GameObject)scene[o.name]).activeSelf).Select(o => o.name);
	Console.WriteLine("Shown: " + (shownObjects.Any() ? string.Join(", ", shownObjects) : "nothing")
		+ " | GameManager: " + manager.GetTriggeredAction() + ", " + manager.availableHintsCount + " hint(s) left"
		+ " | GameModeUtils: selected=" + GameModeUtils.is_game_mode_window_selected + ", group=" + GameModeUtils.level_selection_group_loaded
		+ ", mode=" + GameModeUtils.game_mode);
	}
