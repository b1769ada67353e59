/*
 * Each frame compares the stored last team code with nTeamCode and loads that team's scene when
 * they differ. The first Update writes lastTeamCode before this check, so the comparison starts
 * from it.
 */
using System;
using UnityEngine;

[Serializable]
public class SelectTeam : MonoBehaviour
{
    public bool saveTeam;
    public String lastTeamCode;
    public String nTeamCode;
    
    public SelectTeam ()
    {
        saveTeam = true;
        lastTeamCode = "BRA";
        nTeamCode = "BRA";
    }
    
    public virtual void  Start  ()
    {
        saveTeam = true;
    }

    public virtual void  Update  ()
    {
        // Save last team played
        if(saveTeam == true)
        {
            PlayerPrefs.SetString("lastTeamCode", lastTeamCode);
            saveTeam = false;
        }

        // With the defaults both codes are BRA, so no scene loads until nTeamCode is changed, for
        // example in the Inspector.
        ChangeTeamJersey(nTeamCode);
        Debug.Log(PlayerPrefs.GetString("lastTeamCode"));
    }

    public virtual void  ChangeTeamJersey ( String  mTeamsCode  )
    {
        if(PlayerPrefs.GetString("lastTeamCode") != mTeamsCode)
        {
            Application.LoadLevel(mTeamsCode);
            PlayerPrefs.SetString("lastTeamCode", mTeamsCode);
        }
    }
    
    public virtual void Main() {}
}
