/*
 * Draws an immediate-mode settings panel that shows the current quality level by name, lets the
 * player step that level up or down, switches a stored "Acceleration" preference between 1 and 0,
 * and loads scene 0 on Back. Update turns the level index into a name each frame and OnGUI only
 * reads that field, so a button press shows its new name after the next Update.
 */
using UnityEngine;

public class SettingMenu : MonoBehaviour {
    string QualityText;
    public virtual void Update ()
    {
        int qLevel = QualitySettings.GetQualityLevel();
        // Any level outside 0–5 matches no branch and keeps the previous name, which is still null
        // before the first match.
        if (qLevel == 0)
        {
            QualityText="Fastest";
        }
        else if(qLevel == 1)
        {
            QualityText="Fast";
        }
        else if(qLevel == 2)
        {
            QualityText="Simple";
        }
        else if(qLevel == 3)
        {
            QualityText="Good";
        }
        else if(qLevel == 4)
        {
            QualityText="Beautiful";
        }
        else if(qLevel == 5)
        {
            QualityText="Fantastic";
        }
    }
    public virtual void OnGUI ()
    {
        GUILayout.BeginArea(new Rect(10, 10, Screen.width-20, Screen.height-10));
        GUILayout.BeginVertical("box");
        GUILayout.Label("Quality: " + QualityText, GUILayout.MinHeight(50));
        if (GUILayout.Button("Quality++", GUILayout.MinHeight(50)))
        {
            QualitySettings.IncreaseLevel(true);
        }
        if (GUILayout.Button("Quality--", GUILayout.MinHeight(50)))
        {
            QualitySettings.DecreaseLevel(true);
        }
        // GetInt yields 0 when the key was never set, so the label reads 0 until a button stores a
        // value.
        GUILayout.Label("Sensör: " + (PlayerPrefs.GetInt("Acceleration").ToString() ), GUILayout.MinHeight(50));
        if (GUILayout.Button("Sensör: On", GUILayout.MinHeight(50)))
        {
            PlayerPrefs.SetInt("Acceleration", 1);
            PlayerPrefs.Save();
        }
        if (GUILayout.Button("Sensör: Off", GUILayout.MinHeight(50)))
        {
            PlayerPrefs.SetInt("Acceleration", 0);
            PlayerPrefs.Save();
        }
        GUILayout.EndVertical();
        if (GUILayout.Button("Back", GUILayout.MinHeight(50)))
        {
            Application.LoadLevel(0);
        }
        GUILayout.EndArea();
    }
}
