// Plays YAPYAP with the plugin, doing what BepInEx and the game do: each line typed is one frame (see README).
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
Time.deltaTime = 0.5f;
while (Console.ReadLine() is string line)
{
    InputManager.Instance.IsInputLocked = line.StartsWith('/');
    Frame(line.TrimStart('/'));
}
GameObject.Destroy(plugin);
Frame("");

void Frame(string keyName)
{
    Keyboard.current.pressed = Enum.TryParse(keyName, true, out Key key) ? key : Key.None;
    GameObject.Find(plugin.name)?.SendMessage("Update");
    game.SendMessage("Update");
    var icon = GameObject.Find("MicIcon")?.GetComponent<UnityEngine.UI.Image>();
    var texture = icon?.sprite?.texture;
    Console.WriteLine($"transmitting: {recorder.TransmitEnabled}" + (icon == null ? "" :
        $", icon: {(icon.color == Color.green ? "green" : "red")}, picture: {(texture == null ? "none" : $"{texture.width}x{texture.height}")}" +
        $", alpha: {GameObject.Find("MicToggleUI").GetComponent<CanvasGroup>().alpha}"));
}
