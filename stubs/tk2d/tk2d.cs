// Stand-in for 2D Toolkit (tk2d): sprites, text meshes, buttons and UI items. Nothing is drawn and
// nothing is hit-tested: the player says which item is pressed, released or clicked.
using System;
using UnityEngine;

public class tk2dSprite : MonoBehaviour {
    public Color color = new Color(1, 1, 1, 1);
    public int spriteId;
    /// <summary>The sprite names of its collection, by id.</summary>
    public string[] spriteNames = new string[0];

    public int GetSpriteIdByName(string name) { return Array.IndexOf(spriteNames, name); }
}

public class tk2dTextMesh : MonoBehaviour {
    public string text = "";
    /// <summary>What the mesh shows: the text as of the last Commit.</summary>
    public string shown = "";

    public void Commit() { shown = text; }
}

public class tk2dButton : MonoBehaviour {
    public delegate void ButtonHandlerDelegate(tk2dButton source);
    public event ButtonHandlerDelegate ButtonDownEvent, ButtonUpEvent;

    public void Press() { if (ButtonDownEvent != null) ButtonDownEvent(this); }
    public void Release() { if (ButtonUpEvent != null) ButtonUpEvent(this); }
}

public class tk2dUIItem : MonoBehaviour {
    public event Action OnDown, OnUp, OnClick, OnRelease;

    public void Press() { if (OnDown != null) OnDown(); }

    /// <summary>Released over the item: up, click, then release.</summary>
    public void Release() {
        if (OnUp != null) OnUp();
        if (OnClick != null) OnClick();
        if (OnRelease != null) OnRelease();
    }
}

public class tk2dUIToggleButton : MonoBehaviour {
    public GameObject onStateGO, offStateGO;
    public bool isOn;
    public event Action<tk2dUIToggleButton> OnToggle;

    /// <summary>Shows the state object of the new state and raises OnToggle when it changes.</summary>
    public bool IsOn {
        get { return isOn; }
        set {
            if (isOn == value) return;
            isOn = value;
            ShowState();
            if (OnToggle != null) OnToggle(this);
        }
    }

    void Awake() { ShowState(); }

    void ShowState() {
        if (onStateGO != null) onStateGO.active = isOn;
        if (offStateGO != null) offStateGO.active = !isOn;
    }

    public void Click() { IsOn = !IsOn; }
}

public class tk2dUIManager : MonoBehaviour { }
