// Stand-in for the game YAPYAP and its Photon Voice recorder.
using UnityEngine;

namespace Photon.Voice.Unity
{
    public class Recorder : MonoBehaviour { public bool TransmitEnabled; }
}

namespace YAPYAP
{
    public class InputManager : MonoBehaviour { public static InputManager Instance; public bool IsInputLocked; }
    public class VoiceManager : MonoBehaviour
    {
        public Photon.Voice.Unity.Recorder PrimaryRecorder;
        private void Update() => PrimaryRecorder.TransmitEnabled = true; // the game keeps its open mic transmitting
    }
}
