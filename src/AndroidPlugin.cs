/*
 * Reads the device's default country through JNI, by calling the static Java Locale.getDefault and
 * then getCountry, and turns that two-letter code into game settings. Four static lookups follow
 * this same pattern, and each has its own hard-coded switch: a coarse region group, a COUNTRY enum
 * number, a score-submission service address and an episode-page address. Nothing is cached, so
 * every call goes into Java again and reflects the locale at that moment. The instance part only
 * draws a label and a button that show the region group. No table links the four switches, so a
 * country added to one has to be added to the others by hand.
 */
using UnityEngine;

public class AndroidPlugin
{
    /// <summary>
    /// Text drawn by OnGUI. It starts empty, so the label is blank until the button has been
    /// pressed once.
    /// </summary>
    private string country = string.Empty;

    private static System.Collections.Generic.Dictionary<string, int> countryCodeMap;
    private static System.Collections.Generic.Dictionary<string, int> submitScoreUrlMap;
    private static System.Collections.Generic.Dictionary<string, int> episodeUrlMap;
    private static System.Collections.Generic.Dictionary<string, int> languageMap;

    // Use this for initialization
    private void Start()
    {
    }

    /// <summary>
    /// Draws the label first and the button second on each run. A press stores the region group as
    /// text, and the label shows it on the next draw rather than in the same pass.
    /// </summary>
    private void OnGUI()
    {
        GUI.Label(new Rect(115f, 225f, 750f, 400f), this.country);
        if (GUI.Button(new Rect(15f, 125f, 450f, 100f), "Get Country"))
        {
            // The int is turned into text, so the label shows a digit from 0 to 4, not the country
            // letters.
            this.country = getCountryCode().ToString();
        }
    }

    /// <summary>
    /// Sorts the device country into one of five region groups, 0 to 4. For example, a locale
    /// country of BR matches the third block of cases and returns 2, and TH returns 4. Any country
    /// not listed returns 0, as does the empty country of a locale that has none, so group 0 cannot
    /// be told apart from an unknown country.
    /// </summary>
    public static int getCountryCode()
    {
        // This local variable is separate from the instance field of the same name, which this
        // static method cannot reach.
        string country = string.Empty;

        // Zero is also the fallback for unmatched countries, because the default case leaves it
        // unchanged.
        int index = 0;

        // The using blocks dispose of the JNI references to the Java class and the Locale object
        // once the code has been read.
        using (AndroidJavaClass jlocal = new AndroidJavaClass("java.util.Locale"))
        {
            // Calls the static Locale.getDefault with no arguments; the empty object array is that
            // empty argument list.
            using (AndroidJavaObject jlocal2 = jlocal.CallStatic<AndroidJavaObject>("getDefault", new object[0]))
            {
                // getCountry returns an upper-case two-letter code or an empty string, and the
                // cases below compare it exactly, so a lower-case code would reach the default.
                country = jlocal2.Call<string>("getCountry", new object[0]);

                // Each group is a run of stacked case labels that share one assignment. A code can
                // appear under only one label, because C# rejects duplicate case labels in a
                // switch.
                switch (country)
                {
                    case "US":
                    case "GB":
                    case "NL":
                    case "IT":
                    case "ES":
                    case "GR":
                    case "FR":
                    case "DE":
                    case "AT":
                    case "CH":
                    case "PT":
                    case "RU":
                        index = 0;
                        break;
                    case "PK":
                    case "IN":
                    case "VN":
                    case "SG":
                    case "PH":
                    case "AU":
                    case "NZ":
                    case "ID":
                    case "MY":
                    case "AS":
                    case "ZA":
                        index = 1;
                        break;
                    case "BR":
                    case "MX":
                    case "EC":
                    case "VE":
                    case "AR":
                    case "BO":
                    case "UY":
                    case "PY":
                    case "CL":
                    case "PE":
                        index = 2;
                        break;
                    // IW and IL both give group 3, so either code from getCountry lands in the
                    // same group.
                    case "IW":
                        index = 3;
                        break;
                    case "IL":
                        index = 3;
                        break;
                    case "TH":
                        index = 4;
                        break;
                    default:
                        break;
                }
            }
        }


        return index;
    }

    /// <summary>
    /// Gives each listed country its own number from the COUNTRY enum, in the range 1 to 32, and 33
    /// for anything else. For example, MX returns 2, PE returns 32, and a code such as JP falls to
    /// the default and returns 33. RU, PH and ZA have no case here and also return 33, even though
    /// getCountryCode places them in groups.
    /// </summary>
    public static int getCountryCode_Language()
    {
        string country = string.Empty;

        // The switch always overwrites this value, since even the default case assigns 33.
        int index = 0;

        using (AndroidJavaClass jlocal = new AndroidJavaClass("java.util.Locale"))
        {
            using (AndroidJavaObject jlocal2 = jlocal.CallStatic<AndroidJavaObject>("getDefault", new object[0]))
            {
                country = jlocal2.Call<string>("getCountry", new object[0]);

                // Logs the raw code on every call, before any matching.
                Debug.Log("Local Country : " + country);

                switch (country)
                {
                   
                    case "ID":
                        index = (int)COUNTRY.INDONESIA;
                        break;
                    case "MX":
                        index = (int)COUNTRY.MEXICO;
                        break;
                    case "MY":
                        index = (int)COUNTRY.MALAYSIA;
                        break;
                    case "IT":
                        index = (int)COUNTRY.ITALy;
                        break;
                    case "ES":
                        index = (int)COUNTRY.SPAIN;
                        break;
                    case "PT":
                        index = (int)COUNTRY.PORTUGAl;
                        break;
                    case "GR":
                        index = (int)COUNTRY.GREECE;
                        break;
                    // IW and IL both give ISRAIL, which is 8.
                    case "IW":
                        index = (int)COUNTRY.ISRAIL;
                        break;
                    case "IL":
                        index = (int)COUNTRY.ISRAIL;
                        break;
                    case "NL":
                        index = (int)COUNTRY.NETHERLANDS;
                        break;
                    case "SG":
                        index = (int)COUNTRY.SINGAPORE;
                        break;
                    case "TH":
                        index = (int)COUNTRY.THAILAND;
                        break;
                    case "AU":
                        index = (int)COUNTRY.AUSTRALIA;
                        break;
                    case "NZ":
                        index = (int)COUNTRY.NEWZEALAND;
                        break;
                    case "EC":
                        index = (int)COUNTRY.ECUDADOR;
                        break;
                    case "DE":
                        index = (int)COUNTRY.GERMANY;
                        break;
                    case "AT":
                        index = (int)COUNTRY.AUSTRIA;
                        break;
                    case "BR":
                        index = (int)COUNTRY.BRAZIL;
                        break;
                    case "CH":
                        index = (int)COUNTRY.SWITZERLAND;
                        break;
                    case "FR":
                        index = (int)COUNTRY.FRANCE;
                        break;
                    case "VE":
                        index = (int)COUNTRY.VENEZUELA;
                        break;
                    case "PK":
                        index = (int)COUNTRY.PAKISTAN;
                        break;
                    case "IN":
                        index = (int)COUNTRY.INDIA;
                        break;
                    case "VN":
                        index = (int)COUNTRY.VIETNAM;
                        break;
                    case "US":
                        index = (int)COUNTRY.USA;
                        break;
                    case "GB":
                        index = (int)COUNTRY.UK;
                        break;
                    case "AS":
                        index = (int)COUNTRY.ASIA;
                        break;
                    case "AR":
                        index = (int)COUNTRY.ARGENTINA;
                        break;
                    case "BO":
                        index = (int)COUNTRY.BOLIVIA;
                        break;
                    case "UY":
                        index = (int)COUNTRY.URUGUAY;
                        break;
                    case "PY":
                        index = (int)COUNTRY.PARAGUAY;
                        break;
                    case "CL":
                        index = (int)COUNTRY.CHILE ;
                        break;
                    case "PE":
                        index = (int)COUNTRY.PERU;
                        break;
                    default:
                        // 33 is one past PERU, the last enum value at 32, so it cannot match a
                        // country as long as no member is added after PERU.
                        index = 33;
                        break;
                }
            }
        }

        return index;


    }

   
    




    /// <summary>
    /// Returns the base address of the score-submission web service for the device country, and
    /// each non-empty result ends in a slash. Several countries share an address: US and GB use
    /// one; PK, IN, VN and AS share another; AR, BO, UY, PY, CL and PE share a third. The European
    /// countries use a single host and differ only by a language-country path segment. An unlisted
    /// country returns an empty string.
    /// </summary>
    public static string _GetSubmitScoreURL()
    {
       string country = string.Empty;

       // Starts empty and stays empty when no case assigns it, and the caller then receives it as
       // it is.
       string url = string.Empty;

        using (AndroidJavaClass jlocal = new AndroidJavaClass("java.util.Locale"))
        {
            using (AndroidJavaObject jlocal2 = jlocal.CallStatic<AndroidJavaObject>("getDefault", new object[0]))
            {
                country = jlocal2.Call<string>("getCountry", new object[0]);

                switch (country)
                {
                    case "MX":
                        url = "http://www.site-mx.example/webservices/gameservice.svc/";
                        break;
                    case "DE":
                        url = "http://www.site-global.example/de-de/webservices/gameservice.svc/";
                        break;
                    case "AT":
                        url = "http://www.site-global.example/de-at/webservices/gameservice.svc/";
                        break;
                    case "CH":
                        url = "http://www.site-global.example/de-ch/webservices/gameservice.svc/";
                        break;
                    case "NL":
                        url = "http://www.site-global.example/nl-nl/webservices/gameservice.svc/";
                        break;
                    case "IT":
                        url = "http://www.site-global.example/it-it/webservices/gameservice.svc/";
                        break;
                    case "ES":
                        url = "http://www.site-global.example/es-es/webservices/gameservice.svc/";
                        break;
                    case "PT":
                        url = "http://www.site-global.example/pt-pt/webservices/gameservice.svc/";
                        break;
                    case "IW":
                        url = "http://www.site-global.example/il-il/webservices/gameservice.svc/";
                        break;
                    case "IL":
                        url = "http://www.site-global.example/il-il/webservices/gameservice.svc/";
                        break;
                    case "GR":
                        url = "http://www.site-global.example/el-gr/webservices/gameservice.svc/";
                        break;
                    case "FR":
                        url = "http://www.site-global.example/fr-fr/webservices/gameservice.svc/";
                        break;

                    case "ID":
                        url = "http://www.site-id.example/webservices/gameservice.svc/";
                        break;
                    case "TH":
                        url = "http://www.site-th.example/webservices/gameservice.svc/";
                        break;
                        
                    case "AU":
                        url = "http://www.site-au.example/webservices/gameservice.svc/";
                        break;
                        
                    case "NZ":
                        url = "http://www.site-nz.example/webservices/gameservice.svc/";
                        break;

                    case "EC":
                        url = "http://www.site-ec.example/webservices/gameservice.svc/";
                        break;
                    // VE has its own case but assigns nothing, so it returns the empty string just
                    // as an unlisted country does.
                    case "VE":
                        break;
                    case "BR":
                        url = "http://www.site-br.example/webservices/gameservice.svc/";
                        break;
                    case "MY":
                        url = "http://www.site-my.example/webservices/gameservice.svc/";
                        break;

                    case "RU":
                        url = "http://www.site-ru.example/webservices/gameservice.svc/";
                        break;

                    case "PK":
                        url = "http://www.site-asia.example/webservices/gameservice.svc/";
                        break;
                    case "IN":
                        url = "http://www.site-asia.example/webservices/gameservice.svc/";
                        break;
                    case "VN":
                        url = "http://www.site-asia.example/webservices/gameservice.svc/";
                        break;
                    // SG also assigns nothing and returns the empty string.
                    case "SG":
                        break;
                        
                    case "PH":
                        url = "http://www.site-ph.example/webservices/gameservice.svc/";
                        break;

                    case "US":
                        url = "http://www.site-global.example/webservices/gameservice.svc/";
                        break;
                    
                    case "GB":
                        url = "http://www.site-global.example/webservices/gameservice.svc/";
                        break;
                    case "AS":
                        url = "http://www.site-asia.example/webservices/gameservice.svc/";
                        break;
                    case "ZA":
                        url = "http://www.site-za.example/webservices/gameservice.svc/";
                        break;
                    case "AR":
                        url = "http://www.site-latam.example/soco/webservices/gameservice.svc/";
                        break;

                    case "BO":
                        url = "http://www.site-latam.example/soco/webservices/gameservice.svc/";
                        break;
                        
                    case "UY":
                        url = "http://www.site-latam.example/soco/webservices/gameservice.svc/";
                        break;
                    case "PY":
                        url = "http://www.site-latam.example/soco/webservices/gameservice.svc/";
                        break;
                    case "CL":

                        url = "http://www.site-latam.example/soco/webservices/gameservice.svc/";
                        break;
                    case "PE":
                        url = "http://www.site-latam.example/soco/webservices/gameservice.svc/";
                        break;
                    default:
                        break;
                }
            }
        }

        return url; 
    }

    /// <summary>
    /// Returns the episode-video page address for the device country and uses the same set of codes
    /// as _GetSubmitScoreURL. The last folder in the path changes from country to country, for
    /// example between ES, IT and PK. Because of that, these addresses cannot be built from the
    /// service addresses by swapping a suffix, and they are kept as a separate table.
    /// </summary>
    public static string _GetEpisodeURL()
    {
        string country = string.Empty;

        string url = string.Empty;

        using (AndroidJavaClass jlocal = new AndroidJavaClass("java.util.Locale"))
        {
            using (AndroidJavaObject jlocal2 = jlocal.CallStatic<AndroidJavaObject>("getDefault", new object[0]))
            {
                country = jlocal2.Call<string>("getCountry", new object[0]);

                switch (country)
                {
                    case "MX":
                        url = "http://www.site-mx.example/videos/default.aspx";
                        break;
                    case "DE":
                        url = "http://www.site-global.example/de-de/videos/default.aspx";
                        break;
                    case "AT":
                        url = "http://www.site-global.example/de-at/videos/default.aspx"; 
                        break;
                    case "CH":
                        url = "http://www.site-global.example/de-ch/videos/default.aspx";
                        break;
                    case "NL":
                        url = "http://www.site-global.example/nl-nl/videos/default.aspx";
                        break;
                    case "IT":
                        url = "http://www.site-global.example/it-it/video/default.aspx";
                        break;
                    case "ES":
                        url = "http://www.site-global.example/es-es/episodios/default.aspx";
                        break;
                    case "PT":
                        url = "http://www.site-global.example/pt-pt/videos/default.aspx";
                        break;
                    case "IW":
                        url = "http://www.site-global.example/il-il/kids-video/default.aspx";
                        break;
                    case "IL":
                        url = "http://www.site-global.example/il-il/kids-video/default.aspx";
                        break;
                    case "GR":
                        url = "http://www.site-global.example/el-gr/kids-videos/default.aspx";
                        break;
                    case "FR":
                        url = "http://www.site-global.example/fr-fr/kids-video/default.aspx";
                        break;

                    case "ID":
                        url = "http://www.site-id.example/video/default.aspx";
                        break;
                    case "TH":
                        url = "http://www.site-th.example/kids-videos/default.aspx";
                        break;

                    case "AU":
                        url = "http://www.site-au.example/kids-videos/default.aspx";
                        break;

                    case "NZ":
                        url = "http://www.site-nz.example/kids-videos/default.aspx"; 
                        break;

                    case "EC":
                        url = "http://www.site-ec.example/videos/default.aspx";
                        break;
                    // VE, and SG below, return an empty string here as well, which matches the
                    // score-service lookup.
                    case "VE":
                        break;
                    case "BR":
                        url = "http://www.site-br.example/kids-videos/default.aspx";
                        break;
                    case "MY":
                        url = "http://www.site-my.example/video/default.aspx";
                        break;
                    case "RU":
                        url = "http://www.site-ru.example/kids-video/default.aspx";
                        break;

                    case "PK":
                        url = "http://www.site-asia.example/kids-videos/default.aspx";
                        break;
                    case "IN":
                        url = "http://www.site-asia.example/kids-videos/default.aspx";
                        break;
                    case "VN":
                        url = "http://www.site-asia.example/kids-video/default.aspx";
                        break;
                    case "SG":
                        break;
                    case "PH":
                        url = "http://www.site-ph.example/kids-video/default.aspx";
                        break;

                    case "US":
                        url = "http://www.site-global.example/kids-videos/default.aspx";
                        break;

                    case "GB":
                        url = "http://www.site-global.example/kids-videos/default.aspx";
                        break;
                    case "AS":
                        url = "http://www.site-asia.example/kids-videos/default.aspx";
                        break;
                    case "ZA" :
                        url = "http://www.site-za.example/kids-videos/default.aspx";
                        break;
                    case "AR":
                        url = "http://www.site-latam.example/soco/videos/default.aspx";
                        break;

                    case "BO":
                        url = "http://www.site-latam.example/soco/videos/default.aspx";
                        break;

                    case "UY":
                        url = "http://www.site-latam.example/soco/videos/default.aspx";
                        break;
                    case "PY":
                        url = "http://www.site-latam.example/soco/videos/default.aspx";
                        break;
                    case "CL":

                        url = "http://www.site-latam.example/soco/videos/default.aspx";
                        break;
                    case "PE":
                        url = "http://www.site-latam.example/soco/videos/default.aspx";
                        break;
                    // Unlisted countries return an empty string, and so does an empty code.
                    default:
                        break;
                }
            }
        }
        return url;
    }

    /// <summary>
    /// Country numbers returned by getCountryCode_Language. Counting starts at 1, so 0 matches no
    /// country, and each member is one higher than the one before, ending with PERU at 32.
    /// Reordering or inserting members changes the numbers returned for existing countries. A
    /// member added after PERU would take 33, the value used for unknown countries.
    /// </summary>
    public enum COUNTRY
    {
		/// <summary>
		/// Explicitly 1; every later member is implicitly one higher than the previous one.
		/// </summary>
		INDONESIA = 1,
		MEXICO,
		MALAYSIA,
		ITALy,
		SPAIN,
		PORTUGAl,
		GREECE,
		ISRAIL,
		NETHERLANDS,
		SINGAPORE,
		THAILAND,
		AUSTRALIA,
		NEWZEALAND,
		ECUDADOR,
		GERMANY,
		AUSTRIA,
		BRAZIL,
		SWITZERLAND,
		FRANCE,
		VENEZUELA,
		PAKISTAN,
		INDIA,
		VIETNAM,
        USA,
        UK,
        ASIA,
        ARGENTINA,
        BOLIVIA,
        URUGUAY,
        PARAGUAY,
        CHILE,
        PERU
    }
  
}
