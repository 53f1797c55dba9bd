/*
 * Adds a completed flag to a race profile, written as "True&" or "False&" and read back from the
 * first &-separated token.
 */
using System;
using System.Linq;
using System.Text;

[Serializable]
public class RaceProgress : RaceProfile
{

    public bool completed = false;

    public bool WriteToProfile(ref StringBuilder sb)
    {
        sb.Append(completed.ToString() + '&');
        return true;
    }
    public bool ReadFromProfile(ref string st)
    {
        string[] playerInfo = st.Split(new char[] { '&' });
        int i = 0;
        if (i < playerInfo.Length) { completed = Convert.ToBoolean(playerInfo[i++]); }
        return true;
    }
}
