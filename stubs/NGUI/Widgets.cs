// Small working replacement for the NGUI UI library: widgets, buttons, click listener and helpers.
// There is no renderer: widgets keep their values for the game's code and the host to read.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;

    /// <summary>Sizes the widget to its texture's own size.</summary>
    public virtual void MakePixelPerfect()
    {
    }
}

public class UISprite : UIWidget
{
    public float fillAmount = 1f;
    public string spriteName;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
    public Shader shader;

    public override void MakePixelPerfect()
    {
        if (mainTexture == null) return;
        width = mainTexture.width;
        height = mainTexture.height;
    }
}

public class UISlider : MonoBehaviour
{
    public float value;
}

public class UIButton : MonoBehaviour
{
}

/// <summary>The host clicks an object with SendMessage("OnClick").</summary>
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    void OnClick()
    {
        if (onClick != null) onClick(gameObject);
    }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        return listener != null ? listener : go.AddComponent<UIEventListener>();
    }
}

public static class NGUITools
{
    /// <summary>Clones prefab under parent and makes the clone active.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        var go = (GameObject)Object.Instantiate(prefab);
        if (parent != null) go.transform.parent = parent.transform;
        go.SetActive(true);
        return go;
    }

    public static void SetActive(GameObject go, bool state)
    {
        go.SetActive(state);
    }
}

public class EventDelegate
{
    public delegate void Callback();

    private readonly Callback callback;

    public EventDelegate(Callback callback)
    {
        this.callback = callback;
    }

    public static void Set(List<EventDelegate> list, Callback callback)
    {
        list.Clear();
        list.Add(new EventDelegate(callback));
    }

    public void Execute()
    {
        callback();
    }
}
