// "_Instructions": five panes slide in one after another; then the press-to-start button is fired.
// A skip button (guiButt_SlideInSendMessage) slides in on its own and starts the game at once.
using UnityEngine;

public static partial class Scenes
{
	public static void Instructions()
	{
		Cam("Main Camera", new Vector3(0f, 0f, -10f), 5f, "MainCamera");
		PressToStart start = StartButton("pressToStart", new Vector3(0f, -3f, 0f), "arena", "arena", false);
		GameObject director = Obj("instructionsDirector");
		var panes = new Transform[5];
		for (int i = 0; i < panes.Length; i++)
		{
			panes[i] = Obj("instructionPane" + i, new Vector3(50f * i, 0f, 0f), director.transform).transform;
			panes[i].gameObject.Look(Color.Lerp(Color.white, Color.blue, i / 4f));
		}
		director.Add<instructionsDirector>(d =>
		{
			d.instructionPanes = panes;
			d.paneSlideDelay = new[] { 3f, 3f, 3f, 3f, 2f };
			d.messagee = start.gameObject;
			d.message = "Fire";
		});
		SlideButton("skipButton", new Vector3(0.9f, 0.1f, 0f), start.gameObject, "ButtonPressed", null, true);
	}
}
