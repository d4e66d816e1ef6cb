/*
 * Drives the stub engine from typed commands: Start loads the menu, and each input helper acts on
 * matching live components and then runs one frame, while Wait runs as many frames as the time
 * covers.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's part: loads the main menu and runs frames of 1/30 s for the
/// typed commands. Each input command is followed by one frame.
/// </summary>
public static class Host
{
    public const float FrameTime = 1f / 30;

    public static void Start()
    {
        Scenes.Register();
        // Engine.Frame ends with SceneManager.LoadPending, so the scene's behaviours first run in
        // the second frame.
        SceneManager.LoadScene("MainMenu");
        Engine.Frame(FrameTime);
        Engine.Frame(FrameTime);
    }

    public static void Wait(float seconds)
    {
        // The bound is recomputed on each pass with Math.Round: 1 s gives 30 frames, 0.1 s gives 3
        // and 0.01 s gives none.
        for (int i = 0; i < System.Math.Round(seconds / FrameTime); i++)
        {
            Engine.Frame(FrameTime);
        }
    }

    /// <summary>Active in hierarchy, with every Canvas above it enabled.</summary>
    public static bool Visible(Component c)
    {
        // Walks up to the root, where t becomes null; a disabled Canvas on the object or any
        // ancestor hides it.
        for (Transform t = c.transform; t; t = t.parent)
        {
            if (t.GetComponent<Canvas>() is Canvas canvas && !canvas.enabled)
            {
                return false;
            }
        }
        return c.gameObject.activeInHierarchy;
    }

    public static bool Click(string name)
    {
        Button button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == name && b.interactable && Visible(b));
        // Only the first match is clicked, and the frame below runs even when none was found.
        button?.onClick.Invoke();
        Engine.Frame(FrameTime);
        return button != null;
    }

    public static void Pointer(string name, bool down)
    {
        foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.name == name && Visible(b)))
        {
            if (down)
            {
                (b as IPointerDownHandler)?.OnPointerDown(new PointerEventData());
            }
            else
            {
                (b as IPointerUpHandler)?.OnPointerUp(new PointerEventData());
            }
        }
        Engine.Frame(FrameTime);
    }

    public static void Look(float dx, float dy)
    {
        Input.axes["Mouse X"] = dx;
        Input.axes["Mouse Y"] = dy;
        Engine.Frame(FrameTime);
        // Cleared after the frame, so the deltas act for that one frame only.
        Input.axes.Clear();
    }
}
