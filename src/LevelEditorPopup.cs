/*
 * Popup that opens the level editor tools, where each public button method only forwards to the
 * matching ScenesLogic loader.
 */
using UnityEngine;

public class LevelEditorPopup : IngamePopup 
{
    public static void ShowPopup(System.Action onClose = null)
    {
        var popup = PrefabLibrary.GetPopup(typeof(LevelEditorPopup), true);
        // If the prefab lookup returns null, an error is logged and no popup is created or
        // animated.
        if (popup != null)
        {
            var obj = NGUITools.AddChild(GuiBase.GetPopupParent(), popup.gameObject);
            var p = obj.GetComponent<LevelEditorPopup>();
            p.StartAnimation();
        }
        else
        {
            Debug.LogError("Level Editor Popup not found!");
        }

    }

    public void LoadEditorButton()
    {
        ScenesLogic.LoadEditorButton();
    }

    public void LoadUnCheckedLevelButton()
    {
        ScenesLogic.LoadUnCheckedLevelButton();
    }

    public void LoadCheckedLevelButton()
    {
        ScenesLogic.LoadCheckedLevelButton();
    }
}
