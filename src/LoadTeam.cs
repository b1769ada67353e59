/*
 * On start, loads the scene named by the stored last team code, or the scene BRA when no code is
 * stored, and writes that code back to PlayerPrefs.
 */
using System;
using UnityEngine;

[Serializable]
public class LoadTeam : MonoBehaviour
{
    private String lastTeamCode;
    
    public virtual void  Start  ()
    {   
        // Load Team selected
        if(PlayerPrefs.HasKey("lastTeamCode")){
            lastTeamCode = PlayerPrefs.GetString("lastTeamCode");

            Application.LoadLevel(lastTeamCode);
            PlayerPrefs.SetString("lastTeamCode", lastTeamCode);
            }
            
        else
        {
            Application.LoadLevel("BRA");
            PlayerPrefs.SetString("lastTeamCode", "BRA");
        }
    }
    
    public virtual void Main() {}
}
