/*
 * Contracts for components that render controls and custom GUIs, draw inspector GUI for an object,
 * render 2D GUI by layer, describe map icons, expose tags, or validate themselves into a message
 * list. Only signatures are given, so all behaviour lives in implementers.
 */
using UnityEngine;

public interface KGFIControl
{
    void Render();
    string GetName();
    bool IsVisible();
}

public interface KGFICustomGUI
{
    string GetName();
    string GetHeaderName();
    Texture2D GetIcon();
    void Render();
}

public interface KGFICustomInspectorGUI
{
    void DrawInspectorGUI(object theObject, bool theIsPrefab);
}

public interface KGFIGui2D
{
    void RenderGUI();
    int GetLayer();
}

public interface KGFIMapIcon
{
    string GetCategory();
    Color GetColor();
    Texture2D GetTextureArrow();
    bool GetRotate();
    bool GetIsVisible();
    bool GetIsArrowVisible();
    Transform GetTransform();
    string GetGameObjectName();
    GameObject GetRepresentation();
    bool GetShowToolTip();
    /// <summary>
    /// The tooltip and blinking setters are the only ways this contract lets callers change an
    /// icon.
    /// </summary>
    void SetShowToolTip(bool theShowTooltip);
    string GetToolTipText();
    float GetIconScale();
    bool GetIsBlinking();
    int GetDepth();
    void SetIsBlinking(bool theActivate);
}

public interface KGFITaggable
{
    string[] GetTags();
}

public interface KGFIValidator
{
    KGFMessageList Validate();
}
