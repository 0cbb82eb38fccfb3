// Stand-in for the Everyplay plugin (a gameplay video-recording and sharing service): a plain stand-in that records nothing and prints what it is asked.
using System;
using System.Collections.Generic;
using UnityEngine;

// Recording is supported, the face camera too; IsRecording follows StartRecording and StopRecording.
public class Everyplay
{
	public static readonly Everyplay SharedInstance = new Everyplay();
	public event Action RecordingStarted, RecordingStopped;
	bool recording;
	readonly Dictionary<string, object> metadata = new Dictionary<string, object>();

	public bool IsRecordingSupported() { return true; }
	public bool FaceCamIsVideoRecordingSupported() { return true; }
	public bool IsRecording() { return recording; }
	public void StartRecording()
	{
		Engine.Print("everyplay", "start recording");
		recording = true;
		if (RecordingStarted != null) RecordingStarted();
	}
	public void StopRecording()
	{
		Engine.Print("everyplay", "stop recording");
		bool was = recording;
		recording = false;
		if (was && RecordingStopped != null) RecordingStopped();
	}
	public void SetMetadata(string key, object value)
	{
		metadata[key] = value;
		Engine.Print("everyplay", "metadata " + key + " = " + value);
	}
	public void PlayLastRecording() { Engine.Print("everyplay", "play last recording (nothing was recorded)"); }
	public void ShowWithPath(string path) { Engine.Print("everyplay", "show " + path); }
}
