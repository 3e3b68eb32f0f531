/*
 * Lets the player mute their own voice chat with a configurable key and shows a brief coloured
 * icon each time the state changes. Awake reads the key setting, applies the Harmony patch in this
 * assembly and tries to load an optional PNG for the icon. Update counts down the icon's fade and
 * flips the shared static MicEnabled flag on a key press. The nested postfix reads that flag after
 * each VoiceManager update, so muting takes effect through it rather than through the plugin
 * instance.
 */
using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;
using Photon.Voice.Unity;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Controls;
using YAPYAP;

[BepInPlugin("yapyapmods.com.toggleyourmicrophone", "Toggle Your Microphone", "1.1.0")]
public sealed class ToggleYourMicrophone : BaseUnityPlugin
{
    /// <summary>
    /// Static so the Key value bound in Awake can be read by WasTogglePressed on every frame; the
    /// default is M.
    /// </summary>
    private static ConfigEntry<Key> _configToggleKey;
    /// <summary>
    /// Shared with the nested Harmony postfix. It starts true, so nothing is muted until the first
    /// key press.
    /// </summary>
    internal static bool MicEnabled = true;

    private Harmony _harmony;
    private GameObject _uiCanvas;
    private UnityEngine.UI.Image _micIcon;
    private CanvasGroup _canvasGroup;
    /// <summary>
    /// Seconds left on the indicator. During the last second this value is also used as the canvas
    /// alpha.
    /// </summary>
    private float _fadeTimer;

    private Sprite _customSprite; 

private void Awake()
    {
        // Setup Config
        _configToggleKey = Config.Bind("General", "ToggleKey", Key.M, "The key used to toggle the microphone.");
        
        // Patch
        _harmony = new Harmony("yapyapmods.com.toggleyourmicrophone");
        // Scanning the whole assembly picks up the nested VoiceManager_Update_Patch class.
        _harmony.PatchAll(typeof(ToggleYourMicrophone).Assembly);

        // Load the picture using Reflection
        LoadMicTexture();
        
        Logger.LogInfo($"[ToggleYourMicrophone] MOD Loaded. Key: {_configToggleKey.Value}");
    }

    private void LoadMicTexture()
    {
        // Path: BepInEx/plugins/micpicture/mic.png
        string path = System.IO.Path.Combine(BepInEx.Paths.PluginPath, "micpicture", "mic.png");
        
        // When the file is missing, _customSprite stays null and the Image later draws as a plain
        // tinted rectangle.
        if (!System.IO.File.Exists(path)) return;

try
        {
            byte[] data = System.IO.File.ReadAllBytes(path);
            // The 2x2 size is only a placeholder, because LoadImage resizes the texture to the
            // PNG's own dimensions.
            Texture2D tex = new Texture2D(2, 2);

            // We find the ImageConversion class by name so the compiler 
            // doesn't see a hard dependency on the DLL.
            System.Reflection.Assembly asm = System.Reflection.Assembly.Load("UnityEngine.ImageConversionModule");
            System.Type type = asm.GetType("UnityEngine.ImageConversion");
            System.Reflection.MethodInfo method = type.GetMethod("LoadImage", 
                new System.Type[] { typeof(Texture2D), typeof(byte[]) });

            // Invoke the method: ImageConversion.LoadImage(tex, data)
            method.Invoke(null, new object[] { tex, data });

            // Turn it into a sprite for your UI Image component
            _customSprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
        }
        catch (System.Exception e)
        {
            // A failure is only logged, and the icon is still created later without a sprite.
            Logger.LogError("[ToggleYourMic] Reflection LoadImage failed: " + e.Message);
        }
    }

    private void Update()
    {
        // HANDLE FADE OUT
		if (_canvasGroup != null && _fadeTimer > 0)
		{
			_fadeTimer -= Time.deltaTime;
			// For example, after ShowIndicator sets 2.5, alpha stays at 1 for 1.5 seconds and then
			// follows the remaining time down toward 0.
			if (_fadeTimer <= 1f)
			{
				_canvasGroup.alpha = _fadeTimer;
			}
			else
			{
				_canvasGroup.alpha = 1f;
			}
		}

        // HANDLE TOGGLE
        if (WasTogglePressed())
        {
            // Prevent toggling while typing in chat
            if (InputManager.Instance != null && InputManager.Instance.IsInputLocked) return;

            // This runs only on the frame the key goes down, and the return above skips it while
            // input is locked.
            MicEnabled = !MicEnabled;
            ShowIndicator();
        }
    }

    private void ShowIndicator()
    {
        // The canvas is created lazily, so it doesn't exist until the key is first pressed.
        if (_uiCanvas == null) CreateUI();

        // Update Color
        _micIcon.color = MicEnabled ? Color.green : Color.red;

        // Reset Timer (display for 2.5 seconds)
        _fadeTimer = 2.5f; 
        _canvasGroup.alpha = 1f;
    }

    private void CreateUI()
    {
        _uiCanvas = new GameObject("MicToggleUI");
        // This keeps the icon across scene loads, and OnDestroy removes it.
        DontDestroyOnLoad(_uiCanvas);
        
        Canvas canvas = _uiCanvas.AddComponent<Canvas>();
        canvas.renderMode = RenderMode.ScreenSpaceOverlay;
        _canvasGroup = _uiCanvas.AddComponent<CanvasGroup>();

        // The Icon GameObject
        GameObject iconObj = new GameObject("MicIcon");
        iconObj.transform.SetParent(_uiCanvas.transform, false);
        
        _micIcon = iconObj.AddComponent<UnityEngine.UI.Image>();
        _micIcon.sprite = _customSprite;
        
        // Position: Bottom Right
        var rectTransform = iconObj.GetComponent<RectTransform>();
		// Anchors and pivot sit on the bottom-right corner, so the offset of (-50, 50) places the
		// 96x96 icon 50 px left of and above that corner.
		rectTransform.anchorMin = rectTransform.anchorMax = rectTransform.pivot = new Vector2(1, 0);
		rectTransform.anchoredPosition = new Vector2(-50, 50);
		rectTransform.sizeDelta = new Vector2(96, 96);
    }

    private bool WasTogglePressed()
    {
        // With no keyboard device, Keyboard.current is null and this returns false.
        return Keyboard.current != null && Keyboard.current[_configToggleKey.Value].wasPressedThisFrame;
    }

    private void OnDestroy()
    {
        // Unpatching stops the postfix from forcing transmission off after the plugin is gone.
        _harmony?.UnpatchSelf();
        if (_uiCanvas != null) Destroy(_uiCanvas);
    }

    // --- HARMONY PATCH ---

    [HarmonyPatch(typeof(VoiceManager), "Update")]
    private static class VoiceManager_Update_Patch
    {
        /// <summary>
        /// While muted, this sets TransmitEnabled to false after every VoiceManager update,
        /// overriding whatever that update set. While unmuted, it changes nothing.
        /// </summary>
        private static void Postfix(VoiceManager __instance)
        {
            if (__instance?.PrimaryRecorder != null && !MicEnabled)
            {
                __instance.PrimaryRecorder.TransmitEnabled = false;
            }
        }
    }
}
