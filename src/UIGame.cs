using UnityEngine;

/// <summary>
/// Shows how a level ended: the win panel with the stars earned, or the lose panel.
/// </summary>
public class UIGame : MonoBehaviour
{
    public GameObject WinPanel;
    public GameObject LosePanel;
    public GameObject[] Stars;

    public void Complete(bool win, int stars)
    {
        WinPanel.SetActive(win);
        LosePanel.SetActive(!win);
        if (win)
        {
            for (int i = 0; i < Stars.Length; i++)
            {
                Stars[i].SetActive(i < stars);
            }
        }
    }
}
