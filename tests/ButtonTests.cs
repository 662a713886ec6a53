using System;
using System.Collections;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ButtonTests {

	public ButtonTests (){
		Application.LoadLevel(-1);   // leaves any earlier test's scene; -1 is no level of the game
		}

	static T Add<T> (Action<T> set) where T : MonoBehaviour {
		var button = new GameObject(typeof(T).Name).AddComponent<T>();
		set(button);
		button.SendMessage("Start");
		return button;
		}

	static void Click (Func<IEnumerator> onMouseDown){
		((MonoBehaviour)onMouseDown.Target).StartCoroutine(onMouseDown());
		while (Time.Frame()) { }
		}

	[Theory]
	[InlineData(0, "Right Button", 1)]
	[InlineData(1, "Right Button", 2)]
	[InlineData(1, "Left Button", 36)]
	[InlineData(2, "Right Button", 3)]
	[InlineData(2, "Left Button", 1)]
	[InlineData(3, "Right Button", 41)]
	[InlineData(3, "Left Button", 2)]
	[InlineData(41, "Right Button", 4)]
	[InlineData(41, "Left Button", 3)]
	[InlineData(4, "Right Button", 5)]
	[InlineData(4, "Left Button", 3)]
	[InlineData(5, "Right Button", -1)]
	[InlineData(5, "Left Button", 4)]
	public void ArrowsPageBetweenTheLevelSelectionScreens (int group, string arrow, int level){
		Click(Add<Arrow_Button_Handler>(b => { b.groupNumber = group; b.functionName = arrow; }).OnMouseDown);
		Assert.Equal(level, Application.loadedLevel);
		}
	}
