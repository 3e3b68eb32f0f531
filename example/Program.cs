// Plays YAPYAP with the plugin as BepInEx and the game would, a frame a line typed (see README).
using System;
using Photon.Voice.Unity;
using UnityEngine;
using UnityEngine.InputSystem;
using YAPYAP;

var plugin = new GameObject("ToggleYourMicrophone");
plugin.AddComponent<ToggleYourMicrophone>();
var game = new GameObject("YAPYAP");
var recorder = game.AddComponent<Recorder>();
game.AddComponent<VoiceManager>().PrimaryRecorder = recorder;
InputManager.Instance = game.AddComponent<InputManager>();
// Each typed line stands for a frame of half a second.
Time.deltaTime = 0.5f;
while (Console.ReadLine() is string line)
{
    // A leading slash locks game input for that frame, and the rest of the text names the key
    // pressed.
    InputManager.Instance.IsInputLocked = line.StartsWith('/');
    // Parsing ignores case, and text that names no key leaves Key.None, so nothing is pressed.
    Enum.TryParse(line.TrimStart('/'), true, out Keyboard.current.pressed);
    Frame();
}
GameObject.Destroy(plugin);
Frame();

void Frame()
{
    // Finding the plugin by name lets the final frame skip it once Destroy has taken it out of the
    // scene.
    GameObject.Find(plugin.name)?.SendMessage("Update");
    game.SendMessage("Update");
    var icon = GameObject.Find("MicIcon")?.GetComponent<UnityEngine.UI.Image>();
    var texture = icon?.sprite?.texture;
    Console.WriteLine($"transmitting: {recorder.TransmitEnabled}" + (icon == null ? "" :
        $", icon: {(icon.color == Color.green ? "green" : "red")}, picture: {(texture == null ? "none" : $"{texture.width}x{texture.height}")}" +
        $", alpha: {GameObject.Find("MicToggleUI").GetComponent<CanvasGroup>().alpha}"));
}
