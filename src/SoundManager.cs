using UnityEngine;


//--------------------SoundManager-------------------------
//this script will be attached to main persistent object in the game
//it holds the sound clips used throughout the game
//
///////////////////////////////////////////////////////////

[System.Serializable]
public class SoundManager : MonoBehaviour  
{
    /// <summary>
    /// Each entry's position must follow the order of the enum in DinoSFX, so inserting or
    /// reordering in the Inspector shifts which sound every value plays.
    /// </summary>
    public DinoSFX[] DinoSounds;

    //To add subclasses of the DinoSFX add it from here to array
    //add to ENUM in the class DinoSFX.cs
    public AudioClip ButtonClick;                   //click Sound
    public AudioClip ButtonHover;                   //hover Sound
    public AudioClip ButtonSelect;                  //Character Select Sound
    public AudioClip ButtonNext;                    //Character Next/Previous/Back Sound
    public AudioClip Booster;                       //Booster while going up
    public AudioClip Brake;                         //applying brake
    public AudioClip Pickup;                        //normal pickup
    public AudioClip gemPickup;                     //gem or clover sound
    public AudioClip Nico;                          //Nico sound 
    public AudioClip Spike;                         //When runner touches the spikes
    public AudioClip Twitch;                        //when runner Hits Otto character
    /// <summary>
    /// The hurt and jump-success arrays hold alternatives for one event. Each can be any length,
    /// but code that picks from one needs at least one clip assigned.
    /// </summary>
    public AudioClip[] MaxHurt;                     //Array with Max Hurt Sounds
    public AudioClip[] LeenaHurt;                   //Array with Leena Hurt Sounds
    public AudioClip[] MaxJumpSuccess;              //Array with MAx Jump Success Sounds
    public AudioClip[] LeenaJumpSuccess;            //Array with Leena Jump Success Sounds

    //Faster Jump Speed indicator
    public AudioClip timeIndicator;					//Faster jump speed indicator
    /// <summary>
    /// Clips left unassigned in the Inspector stay null, so any code that plays them must allow for
    /// null.
    /// </summary>
    public AudioClip dinoHurt;						//Dino Hurt Sound

    public AudioClip Shoot;
    public AudioClip Achievement;

    //Initialize the array of the Dinosounds in the Inspector itself.
    //In the future extend the array and add the elements to the Inspector. 
    //The ENUM order has to match with the Inspector order 

    // Use this for initialization
    void Start() 
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
}
