/*
 * Picks a logo texture from a country code at start and publishes it through a static field for
 * other code to read; OnGUI draws nothing.
 */
using UnityEngine;

public class logolocalised : MonoBehaviour
{
    public Texture2D[] logo=new Texture2D[11];
    public static Texture2D currlogo;

    void Start()
    {
        // Codes 0 to 4 pick the matching slot of logo, and any other code falls back to slot 0, so
        // only slots 0 to 4 are read here.
        switch (AndroidPlugin.getCountryCode())
        {
            case 0:
                currlogo = logo[0];
                break;
            case 1:
                currlogo = logo[1];
                break;
            case 2:
                currlogo = logo[2];
                break;
            case 3:
                currlogo = logo[3];
                break;
            case 4:
                currlogo = logo[4];
                break;
            default:
                currlogo = logo[0];
                break;
        }
    }

    void OnGUI()
    {

    }
}
