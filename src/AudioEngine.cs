/*
 * Plays game sounds through a chain of three layers. ClipContainer picks a random clip and a voice
 * slot, AudioBus finds a free AudioSource channel and applies its volume, distances and optional
 * fading or occlusion, and AudioChannel sets up and starts the Unity AudioSource. AudioEngine
 * builds the busses and containers in Awake, so nothing can be played through its fields before
 * that runs. A ClipManager records one playback and its start time, and the channel it is bound to
 * points back at it. When a channel is reused for a newer clip, it stops answering for the older
 * one. Sequence chains a start container into a loop container using a coroutine hosted on the
 * AudioEngine, and it and the crossfading path both expect a GameObject named "Intro" in the
 * scene.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

//Component for controlling AudioSystems
public class AudioEngine : MonoBehaviour
{
    //Audio Busses
    [NonSerialized] public AudioBus Music;                  //Stingers and Random Music Queue
    /// <summary>
    /// Each bus owns its own pool of channels and its own volume, so voices on one bus never take
    /// channels from another.
    /// </summary>
    [NonSerialized] public AudioBus WorldInteractions;      //Door and Fire
    [NonSerialized] public AudioBus FoleySystem;            //Footsteps
    [NonSerialized] public AudioBus Sanity;                 //Distortion Effects
    [NonSerialized] public AudioBus NonPlayer;              //Static Slender Sounds
    [NonSerialized] public AudioBus Ambiance;               //Ambiance Stuff
    [NonSerialized] public AudioBus Stingers;              //Stingers
    [NonSerialized] public AudioBus Lights;                 //Beginning Lights, Generator, & Elevator
    [NonSerialized] public AudioBus Player;                 //Player UI
    [NonSerialized] public AudioBus POIs;                   //Points of interest. Things in the world you pick up
    [NonSerialized] public AudioBus Openings;               //Black Screen Openings.

    //Container Definitions
    //----------------
    [NonSerialized] public ClipContainer charlierun;
    [NonSerialized] public ClipContainer death;
    [NonSerialized] public ClipContainer tentacles;
    [NonSerialized] public ClipContainer treecollapse;
    [NonSerialized] public ClipContainer randomfiresound;
    [NonSerialized] public ClipContainer jarringphone;
    [NonSerialized] public ClipContainer jarringpiano;
    [NonSerialized] public ClipContainer jarringpianohit;
    [NonSerialized] public ClipContainer jarringjukebox;
    [NonSerialized] public ClipContainer jarringjukeboxhit;
    [NonSerialized] public ClipContainer jarringcrashlarge;
    [NonSerialized] public ClipContainer jarringcrashsmall;
    [NonSerialized] public ClipContainer jarringchimes;
    [NonSerialized] public ClipContainer jarringknock;
    [NonSerialized] public ClipContainer flashbackhide;
    [NonSerialized] public ClipContainer flashbackintro;
    [NonSerialized] public ClipContainer flashbackinstruct;
    [NonSerialized] public ClipContainer flashbackdontgooutside;

    //World
    //----------------
    [NonSerialized] public ClipContainer POI;
    [NonSerialized] public ClipContainer cardoor;

    //Player
    //----------------
    [NonSerialized] public ClipContainer camfoley;
    [NonSerialized] public ClipContainer camwind;
    [NonSerialized] public ClipContainer zoom;
    [NonSerialized] public ClipContainer flare;
    [NonSerialized] public ClipContainer fire;
    [NonSerialized] public ClipContainer slenderRoam;
    [NonSerialized] public ClipContainer girlScream;
    [NonSerialized] public ClipContainer earthQuake;
    [NonSerialized] public ClipContainer scared;
    [NonSerialized] public ClipContainer hurt;

    //Foley
    [NonSerialized] public ClipContainer footstepsDirt;
    [NonSerialized] public ClipContainer footstepsWalkTile;
    [NonSerialized] public ClipContainer footstepsRunTile;
    [NonSerialized] public ClipContainer proceduralFoley;
    [NonSerialized] public ClipContainer fallImpact;
    [NonSerialized] public ClipContainer fallImpactLight;
    [NonSerialized] public ClipContainer wrestle;

    //Bus_Two - Foley
    //----------------
    [NonSerialized] public ClipContainer pagePickup;
    [NonSerialized] public ClipContainer slidingDoor;
    [NonSerialized] public ClipContainer doorSlam;
    [NonSerialized] public ClipContainer doorSlamOpen;
    [NonSerialized] public ClipContainer doorClosed;
    [NonSerialized] public ClipContainer doorSqueak;
    [NonSerialized] public ClipContainer doorHandle;

    //Sequences
    //----------------
    [NonSerialized] public ClipContainer lightson;
    [NonSerialized] public ClipContainer generatorstart;
    [NonSerialized] public ClipContainer generatorloop;
    [NonSerialized] public Sequence generator;       //Beginning part of the game. When you trigger the generator

    [NonSerialized] public ClipContainer elevatording;
    [NonSerialized] public ClipContainer elevatorstart;
    [NonSerialized] public ClipContainer elevatorloop;
    [NonSerialized] public ClipContainer elevatorend;
    [NonSerialized] public Sequence elevator;         //Last part of the game. When you trigger the elevator

    //Insane
    //----------------
    [NonSerialized] public ClipContainer flashlight;
    [NonSerialized] public ClipContainer dramatic;
    [NonSerialized] public ClipContainer breathing;

    [NonSerialized] public ClipContainer san1;
    [NonSerialized] public ClipContainer san2;
    [NonSerialized] public ClipContainer san3;
    [NonSerialized] public ClipContainer staticglitch;

    [NonSerialized] public ClipContainer chaserbreath;
    [NonSerialized] public ClipContainer chasergrunt;
    [NonSerialized] public ClipContainer chaserchase;
    [NonSerialized] public ClipContainer chaserscream;
    [NonSerialized] public ClipContainer chaserpunch;
    [NonSerialized] public ClipContainer chasercaught;

    //Bus_Five
    //----------------
    [NonSerialized] public ClipContainer npfootstepsRunTile;
    [NonSerialized] public ClipContainer npproceduralFoley;

    //Ambiance
    [NonSerialized] public ClipContainer ambientfire;
    [NonSerialized] public ClipContainer outsidewind;
    [NonSerialized] public ClipContainer outsidecommonday;
    [NonSerialized] public ClipContainer outsidecommonnight;
    [NonSerialized] public ClipContainer outsiderare;
    [NonSerialized] public ClipContainer factorybass;
    [NonSerialized] public ClipContainer factorycommon;
    [NonSerialized] public ClipContainer factoryrare;
    [NonSerialized] public ClipContainer slendersight1;
    [NonSerialized] public ClipContainer slendersight2;
    [NonSerialized] public ClipContainer slendersight3;
    [NonSerialized] public ClipContainer piano;
    [NonSerialized] public ClipContainer pianoRare;
    [NonSerialized] public ClipContainer lake;
    [NonSerialized] public ClipContainer rainInside;
    [NonSerialized] public ClipContainer rainOutside;
    [NonSerialized] public ClipContainer thunder;
    [NonSerialized] public ClipContainer thunderRolling;
    [NonSerialized] public ClipContainer windowsmash;
    [NonSerialized] public ClipContainer fireEffect;

    //UI
    //----------------
    [NonSerialized] public ClipContainer end;
    [NonSerialized] public ClipContainer key;
    [NonSerialized] public ClipContainer pickup;
    [NonSerialized] public ClipContainer distance;

    //Sanity
    //----------------
    [NonSerialized] public ClipContainer corrupted;
    [NonSerialized] public ClipContainer isolate;
    [NonSerialized] public ClipContainer tainted1;
    [NonSerialized] public ClipContainer tainted2;
    [NonSerialized] public Sequence tainted;

    [NonSerialized] public ClipContainer suspended;
    [NonSerialized] public ClipContainer suspended2;

    //Music
    //----------------
    [NonSerialized] public ClipContainer nofriendsmusic;
    [NonSerialized] public ClipContainer menumusic;
    [NonSerialized] public ClipContainer chasermusic1;
    [NonSerialized] public ClipContainer chasermusic2;
    [NonSerialized] public ClipContainer music1;
    [NonSerialized] public ClipContainer music2;
    [NonSerialized] public ClipContainer music3;
    [NonSerialized] public ClipContainer music4;
    [NonSerialized] public ClipContainer withinsight;

    [NonSerialized] public GameObject player;
    [NonSerialized] public GameObject cam;
    [NonSerialized] public GameObject wepcam;
    [NonSerialized] public GameObject ambientsounds;

    
    /// <summary>
    /// Every bus and every container assigned below is built here, so other scripts may use these
    /// fields only after this component has woken.
    /// </summary>
    public void Awake()
    {
        // The scene must hold an object named "FPS" with children "Main Camera" (itself holding
        // "WeaponCamera") and "AmbientSounds"; if a child is missing, FindChild returns null and
        // reading .gameObject throws.
        player = GameObject.Find("FPS");                                //Player Object
        cam = player.transform.FindChild("Main Camera").gameObject;         //Player Camera
        wepcam = cam.transform.FindChild("WeaponCamera").gameObject;        //Used for distorting weapon hud parts for instance
        ambientsounds = player.transform.FindChild("AmbientSounds").gameObject;

        //Define Audio Busses
        Openings = new AudioBus(12, 0.80f, cam, 5, 500, true);

        // AudioBus arguments are voice count, bus volume, default target object, min distance, max
        // distance and occlusion. Only Openings turns occlusion on, so only its channels get an
        // Occluder. Music has 3 channels shared by music1 to music4; while all three are playing,
        // a fourth request finds no free channel and is dropped.
        Music = new AudioBus(3, 1f, cam, 3, 500);
        Stingers = new AudioBus(2, 1f, cam, 3, 500);
       
        // Channels are created on the bus target (player or camera here) unless a caller passes
        // its own target to Play.
        WorldInteractions = new AudioBus(20, 0.5f, player, 5, 500);
       
        POIs = new AudioBus(20, 0.5f, player, 1, 500);

       

        // Lights uses a min distance of 20, so its sounds stay at full level until the listener is
        // 20 units from the source.
        Lights = new AudioBus(50, 1f, player, 20, 500);

        FoleySystem = new AudioBus(6, 0.6f, player, 8, 500);
        
        Sanity = new AudioBus(15, .8f, cam, 3, 500);

        NonPlayer = new AudioBus(15, .7f, player, 5, 500);

        // Ambiance places its sources on the AmbientSounds child, not on the player root.
        Ambiance = new AudioBus(3, 0.5f, ambientsounds, 20, 500);

        //Player Bus   
        Player = new AudioBus(5, 1, cam);     //Some voices for other effects such as crafting and code input sounds are in this bus
        //Initialize ClipContainers

        
        //Points of Interest
        POI = new ClipContainer(Resources.LoadAll("Sounds/World/POI"), Player, 1, new Vector2(-0.1f, 0.1f));
        //Player Bus
        camfoley = new ClipContainer(Resources.LoadAll("Sounds/Camera/Foley/Movement"), Player, 1, new Vector2(-0.1f, 0.1f));

        // ClipContainer arguments are the assets of a Resources folder, the bus, the voice count,
        // a pitch offset range added to 1.0, and then looping, crossfade and fade flags. For
        // example, the range (-0.1, 0.1) gives each play a pitch between 0.9 and 1.1. camwind
        // loops until stopped.
        camwind = new ClipContainer(Resources.LoadAll("Sounds/Camera/Foley/Wind"), Player, 1, new Vector2(-0.1f, 0.1f), true);
        zoom = new ClipContainer(Resources.LoadAll("Sounds/Player/Effects/Zoom"), Player, 1, new Vector2(-0.1f, 0.1f));
        pagePickup = new ClipContainer(Resources.LoadAll("Sounds/Player/Effects/PageGrab"), Player, 1, new Vector2(-0.1f, 0.1f));

        // Two voices let a fast second click overlap the first. A third click takes the voice with
        // the least time left.
        flashlight = new ClipContainer(Resources.LoadAll("Sounds/Player/Effects/flashlightclick"), Player, 2, new Vector2(-0.1f, 0.1f));

        breathing = new ClipContainer(Resources.LoadAll("Sounds/Player/Effects/Breath"), Player, 1, new Vector2(-.1f, 0.1f), true);

 
        // A range starting at 0 only ever raises the pitch, here up to 1.1.
        scared = new ClipContainer(Resources.LoadAll("Sounds/Player/Scared"), Player, 1, new Vector2(0f, 0.1f), true);
        hurt = new ClipContainer(Resources.LoadAll("Sounds/Player/Hurt"), Player, 1, new Vector2(0f, 0.1f));

        key = new ClipContainer(Resources.LoadAll("Sounds/Player/Effects/key"), Player, 1, new Vector2(0f, 0.1f));
        //Sanity
        san1 = new ClipContainer(Resources.LoadAll("Sounds/Camera/staticlight"), Sanity, 1, new Vector2(0, 0), true);
        // A zero range gives exact pitch 1.0 on every play.
        san2 = new ClipContainer(Resources.LoadAll("Sounds/Camera/staticmedium"), Sanity, 1, new Vector2(0, 0), true);
        san3 = new ClipContainer(Resources.LoadAll("Sounds/Camera/staticheavy"), Sanity, 1, new Vector2(0, 0), true);
        // The range -0.2 to 1 gives pitches from 0.8 up to 2.0.
        staticglitch = new ClipContainer(Resources.LoadAll("Sounds/Camera/Glitch"), Sanity, 1, new Vector2(-0.2f, 1), true);

        //FoleySystem
        footstepsDirt = new ClipContainer(Resources.LoadAll("Sounds/Foley/Footsteps/Dirt"), FoleySystem, 3, new Vector2(-0.2f, 0.15f));
        footstepsWalkTile = new ClipContainer(Resources.LoadAll("Sounds/Foley/Footsteps/Tile/Walk"), FoleySystem, 3, new Vector2(-0.2f, 0.15f));
        // Running tile steps get 5 container voices, but the FoleySystem bus has only 6 channels
        // shared with the other foley containers.
        footstepsRunTile = new ClipContainer(Resources.LoadAll("Sounds/Foley/Footsteps/Tile/Run"), FoleySystem, 5, new Vector2(-0.2f, 0.15f));
        proceduralFoley = new ClipContainer(Resources.LoadAll("Sounds/Foley/Clothing"), FoleySystem, 5, new Vector2(-0.1f, 0.1f));
     
        
        fallImpact = new ClipContainer(Resources.LoadAll("Sounds/Foley/FallImpact"), FoleySystem, 1, new Vector2(-0.1f, 0.1f));
        fallImpactLight = new ClipContainer(Resources.LoadAll("Sounds/Foley/FallImpactLight"), FoleySystem, 1, new Vector2(-0.1f, 0.1f));
 


        //Nonplayer Sounds
        slenderRoam = new ClipContainer(Resources.LoadAll("Sounds/NonPlayer/Slender/Roaming"), NonPlayer, 1, new Vector2(0, 0), true);
        // These containers are not looping, so each play ends after one clip.
        slendersight1 = new ClipContainer(Resources.LoadAll("Sounds/NonPlayer/Slender/Far"), NonPlayer, 1, new Vector2(0, 0));
        slendersight2 = new ClipContainer(Resources.LoadAll("Sounds/NonPlayer/Slender/Medium"), NonPlayer, 1, new Vector2(0, 0));
        slendersight3 = new ClipContainer(Resources.LoadAll("Sounds/NonPlayer/Slender/Dramatic"), NonPlayer, 1, new Vector2(0, 0));
        


        // flare lives on the POIs bus, which has a min distance of 1, so it fades with distance
        // sooner than sounds on the World bus.
        flare = new ClipContainer(Resources.LoadAll("Sounds/World/Flare"), POIs, 1, new Vector2(-0.1f, 0.1f), true); //Looping alt

        //Ambiance Sounds
        outsidewind = new ClipContainer(Resources.LoadAll("Sounds/Ambiance/Forest/wind"), Ambiance, 1, new Vector2(-0.1f, 0.1f), true, true);
        // outsidewind just above, factorybass and music1 to music4 are built with crossfade on.
        // Each of them uses only voice 0, and every Play hands the new channel to the bus
        // Crossfade component.
        outsidecommonday = new ClipContainer(Resources.LoadAll("Sounds/Ambiance/Forest/Common/Day"), Ambiance, 1, new Vector2(-0.1f, 0.1f));
        outsidecommonnight = new ClipContainer(Resources.LoadAll("Sounds/Ambiance/Forest/Common/Night"), Ambiance, 1, new Vector2(-0.1f, 0.1f));
        outsiderare = new ClipContainer(Resources.LoadAll("Sounds/Ambiance/Forest/Rare"), Ambiance, 1, new Vector2(-0.1f, 0.1f));

        // Crossfade containers must keep one voice, or the constructor logs an error.
        factorybass = new ClipContainer(Resources.LoadAll("Sounds/Ambiance/Factory/bassambiance"), Ambiance, 1, new Vector2(-0.1f, 0.1f), true, true);
        factorycommon = new ClipContainer(Resources.LoadAll("Sounds/Ambiance/Factory/Common"), Ambiance, 1, new Vector2(-0.1f, 0.1f));
        factoryrare = new ClipContainer(Resources.LoadAll("Sounds/Ambiance/Factory/Rare"), Ambiance, 1, new Vector2(-0.1f, 0.1f));


        //Bus_Four
        //----------------
        dramatic = new ClipContainer(Resources.LoadAll("Sounds/Camera/dramatic"), Stingers, 1, new Vector2(0, 0));

        //Music
        music1 = new ClipContainer(Resources.LoadAll("Sounds/Music/Game/sm_music_1"), Music, 1, new Vector2(0, 0), true, true);
        // All four music containers share the Music bus and therefore that bus's single Crossfade
        // component.
        music2 = new ClipContainer(Resources.LoadAll("Sounds/Music/Game/sm_music_2"), Music, 1, new Vector2(0, 0), true, true);
        music3 = new ClipContainer(Resources.LoadAll("Sounds/Music/Game/sm_music_3"), Music, 1, new Vector2(0, 0), true, true);
        music4 = new ClipContainer(Resources.LoadAll("Sounds/Music/Game/sm_music_4"), Music, 1, new Vector2(0, 0), true, true);

    }

    /// <summary>
    /// Detect which physmat the player is on and play the appropriate footfalls
    /// </summary>
    public Transform PhysMat(GameObject target, bool running = false)
    {
        // Casts 50 units straight down from the target. Only a collider within that distance
        // counts as ground, and with no hit no footstep plays and null is returned.
        RaycastHit hit = new RaycastHit();
     
     
        if (Physics.Raycast(target.transform.position, Vector3.down, out hit, 50))
        {
         
            // The ground type is judged only by whether the hit object's name contains "Terrain".
            // Every other surface is treated as tile.
            if (hit.transform.name.IndexOf("Terrain") != -1)                //Check if we are standing on the terrai
            {
                
                // The dirt sound is used for both walking and running, at full volume.
                footstepsDirt.Play(1f, target);                             //Play the footsteps sound
            }
            else
            {
                // Any target other than the player object found in Awake uses the non-player tile
                // container regardless of the running flag.
                if (target != player) //Hacky because ground tiles don't have any names
                {
                   
                    npfootstepsRunTile.Play(1f, target);
                }
                else if (running)
                {
                    // Running tile steps play at 0.4, walking ones at 0.15. That volume becomes
                    // the channel's target volume, which the bus volume then scales.
                    footstepsRunTile.Play(0.4f, target);
                }
                else
                {
                    footstepsWalkTile.Play(0.15f, target);
                }

            }
            // The transform is returned for both dirt and tile hits.
            return hit.transform;                                            //Return the hit transform in case we want to use it for a game mechanic later
        }
        else
        {
            return null;
        }
    }
}


/// <summary>
/// Small grouping of sounds. Just a way of saying a bunch of stuff happens in sequence when I do this. Stricly for logic signalling like turning the generator on or off. FOR HORROR!
/// </summary>
public class Sequence
{
    /// <summary>
    /// The engine serves only as the host for the coroutine that waits for the start clip to
    /// finish.
    /// </summary>
    AudioEngine audioEngine;
    float volume;
    GameObject customTarget;

    ClipContainer start;
    ClipContainer loop;
    ClipContainer end;

    public Sequence(ClipContainer astart, ClipContainer aloop, ClipContainer aend = null)
    {
        // Requires an "Intro" GameObject carrying an AudioEngine when the Sequence is constructed.
        audioEngine = GameObject.Find("Intro").GetComponent<AudioEngine>();
        start = astart;
        loop = aloop;
        end = aend;
    }

    /// <summary>
    /// Volume and target are stored so the loop and end parts play with the same settings as the
    /// start part.
    /// </summary>
    public void Play(float avolume = 1f, GameObject acustomTarget = null)
    {
        volume = avolume;
        customTarget = acustomTarget;
        start.Play(volume, customTarget);
        // The wait runs on the engine's MonoBehaviour because Sequence is not a component and
        // cannot start coroutines itself.
        audioEngine.StartCoroutine(PlayLoop());
    }

    public IEnumerator PlayLoop()
    {
        while (true)
        {
            // Polls once per frame. Whether the loop part actually repeats depends on that
            // container's own looping flag.
            if (!start.isPlaying())
            {
                // The loop is started once and the coroutine then ends, so it never restarts the
                // loop on its own.
                loop.Play(volume, customTarget);
                yield break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Stops both parts through their containers, which fade out any voices built with crossfade or
    /// fade instead of cutting them.
    /// </summary>
    public void Stop()
    {
        start.Stop();
        loop.Stop();

        // This stops every coroutine on the AudioEngine component, including the waits of any
        // other running Sequence.
        audioEngine.StopAllCoroutines();
        // The end part is optional and plays only on Stop, with the volume and target of the last
        // Play.
        if (end != null)
        {
            end.Play(volume, customTarget);
        }
    }
}

/// <summary>
/// Wrapper for a list of clips to use for a simple sound
/// </summary>
public class ClipContainer
{
    private AudioClip[] clips;                  //Random clip
    private AudioBus clipAudioBus;              //Channel to play through
    private int clipVoices;                     //How many voices to this
    /// <summary>
    /// Slot i holds the ClipManager of the last clip played on voice i; a null slot has never been
    /// used.
    /// </summary>
    private ClipManager[] clipsInQueue;         //Empty space in my Voices that plays a clip
    /// <summary>
    /// x and y bound a random pitch offset that each ClipManager draws once.
    /// </summary>
    private Vector2 pitchVariance;
    private bool looping;
    /// <summary>
    /// With crossfade on, every play reuses slot 0 and is handed to the bus Crossfade component.
    /// </summary>
    private bool crossfade;
    /// <summary>
    /// With fade on, plays fade in and Stop fades out through the bus Crossfade instead of stopping
    /// hard.
    /// </summary>
    private bool fade;

    //Constructor
    public ClipContainer(UnityEngine.Object[] aclips, AudioBus aclipAudioBus, int aclipVoices, Vector2 apitchVariance, bool alooping = false, bool acrossfade = false, bool afade = false)
    {
        fade = afade;
        looping = alooping;
        crossfade = acrossfade;
        clipAudioBus = aclipAudioBus;
        clipVoices = aclipVoices;
        // Every loaded asset must be an AudioClip, because Array.Copy casts each element into the
        // typed array and fails on any other asset.
        clips = new AudioClip[aclips.Length];
        Array.Copy(aclips, clips, aclips.LongLength);
        pitchVariance = apitchVariance;

        // The slot array size fixes how many plays this container tracks at once, separate from
        // how many channels its bus has.
        clipsInQueue = new ClipManager[clipVoices];
        // Only an error is logged; construction still completes with the given voice count.
        if (crossfade && clipVoices > 1) { Debug.LogError("AudioEngine Error: Multiple clip voices are not allowed when crossfading"); }
    }

    /// <summary>
    /// Plays a random clip from this clip container
    /// </summary>
    public void Play(float volume = 1, GameObject customTarget = null, string name = "", float maxDistance = 500f)
    {
        // A slot is always found when there is at least one voice, either a free one or the one
        // closest to finishing.
        int freeQueueIndex = getFreeQueueIndex();

        // Crossfading always reuses slot 0 whether or not it is still playing.
        if (crossfade) {freeQueueIndex = 0;}
        if (freeQueueIndex != -1)
        {
           
            // The integer Random.Range excludes its upper bound, so any clip index can be chosen.
            // With no clips loaded, clips[0] is read and throws.
            int clip = UnityEngine.Random.Range(0, clips.Length);                   //Get Random CLip
            // A ClipManager is created for every play; the comment about replacing the voice
            // refers to the slot, which now forgets its previous ClipManager without stopping that
            // sound.
            ClipManager newClip = new ClipManager(clips[clip], pitchVariance, volume, looping);     //"Create" a clip with the new information. Just replace the voice, don't create an object
            clipsInQueue[freeQueueIndex] = newClip;                                                 //Put the clip in the array of clips in this clip container in it's appropriate channel     
            newClip.name = name;
            newClip.maxDistance = maxDistance;
            
           
            // The bus may still drop the play if all of its channels are busy. The ClipManager
            // then stays in the slot with no channel, and isPlaying reports it as playing by time
            // alone.
            clipAudioBus.playClip(newClip, crossfade, fade, customTarget);                       //Get the clip channel to play this clip
        }
    }

    public void Stop( string name = "")
    {
        // An empty name matches every voice; otherwise only voices given that name in Play are
        // affected.
        for (int i = 0; i < clipVoices; i++)
        {
            if (clipsInQueue[i] != null)
            {
                if (clipsInQueue[i].isPlaying())
                {
                    if (name == string.Empty || clipsInQueue[i].name == name)
                    { 
                        // Voices built with crossfade or fade are faded out by the bus Crossfade
                        // and skip the hard stop below.
                        if (crossfade || fade)
                        {
                            clipAudioBus.crossFader.FadeOutChannel(clipsInQueue[i].channel);
                            continue;
                        }
                    }
                    if (name == string.Empty || clipsInQueue[i].name == name)
                    {
                        // stopPlaying does nothing if the voice's channel has since been taken by
                        // another clip.
                        clipsInQueue[i].stopPlaying();
                    }
                 
                }
            }
        }
    }

    /// <summary>
    /// Returns true as soon as one matching voice is playing, by channel state or by elapsed time
    /// under its clip length.
    /// </summary>
    public bool isPlaying(string name = "")
    {
        for (int i = 0; i < clipVoices; i++)
        {
            if (clipsInQueue[i] != null)
            {
                if (name == string.Empty || clipsInQueue[i].name == name)
                {
                    if (clipsInQueue[i].isPlaying())
                    {

                        return true;
                    }
                }
            }
        }
        return false;
    }




    /// <summary>
    /// Calling with the default -1 only reads the volume. Any other value sets the volume of the
    /// first matching playing voice, and its value is returned.
    /// </summary>
    public float Volume(float volume = -1, string name = "")
    {
        for (int i = 0; i < clipVoices; i++)
        {
            if (clipsInQueue[i] != null)
            {
                if (name == string.Empty || clipsInQueue[i].name == name)
                {
                    if (clipsInQueue[i].isPlaying())
                    {
                        // The new level becomes the channel's target volume, and the source
                        // receives it scaled by the bus, so a later bus volume change keeps the
                        // ratio. For example, 0.8 on a 0.5 bus sets the source to 0.4.
                        if (volume != -1)
                        {
                            clipsInQueue[i].channel.targetVolume = volume;
                            clipsInQueue[i].channel.audioSource.volume = volume * clipAudioBus.busVolume;
                        }

                        return clipsInQueue[i].channel.audioSource.volume;
                    }
                }
            }
        }
        // Returns 0 when no matching voice is playing.
        return 0f;
        
    }

    /// <summary>
    /// Finds an empty space in the audio sources for this clip container
    /// </summary>
    /// <returns></returns>
    private int getFreeQueueIndex()
    {

        // Collects how much time each busy voice has left so the one nearest its end can be
        // reused.
        float[] clipTimes = new float[clipVoices];
        for (int i = 0; i < clipVoices; i++)
        {
            if (clipsInQueue[i] == null)
            {
                return i;
            }
            else
            {
                // A voice that has finished counts as free, so the first free or never-used slot
                // wins before any time comparison.
                if (!clipsInQueue[i].isPlaying())
                {
                    return i;
                }
                // For a looping voice this value goes negative once the loop has run past one clip
                // length, which makes it the first to be replaced.
                clipTimes[i] = clipsInQueue[i].getRemainingTime();
            }
        }

        // With all voices busy, the smallest remaining time wins. For example, remaining times of
        // 1.2, 0.3 and 2.0 return index 1. Ties keep the lowest index.
        float min = clipTimes[0];
        int index = 0;
        for (int i = 0; i < clipVoices; i++)
        {
            if (clipTimes[i] < min)
            {
                min = clipTimes[i];
                index = i;
            }
        }

        return index;
    }
}

/// <summary>
/// Contains Data of a singular clip and various methods of accessing it
/// </summary>
public class ClipManager
{
    //Public Variables

    public AudioClip clip;
    /// <summary>
    /// Offset added to a pitch of 1.0 when a channel plays this clip.
    /// </summary>
    public float pitchVariance;
    /// <summary>
    /// ClipContainer.Play sets this (500 by default), and the channel uses it as the AudioSource
    /// max distance instead of the bus value.
    /// </summary>
    public float maxDistance;
    public AudioChannel channel;
    public float volume;
    public bool looping;
    public string name;

    /// <summary>
    /// Time.time at construction, which is also the moment the container requests the play. All
    /// timing queries measure from here.
    /// </summary>
    private float startTime;

    //Constructor
    public ClipManager(AudioClip setClip, Vector2 apitchVariance, float avolume, bool alooping)
    {
        clip = setClip;
        volume = avolume;
        looping = alooping;
        // Float Random.Range includes both ends, so the offset can reach either bound exactly.
        pitchVariance = UnityEngine.Random.Range(apitchVariance.x, apitchVariance.y);
        startTime = Time.time;
    }

    //Queries

    public bool isPlaying()
    {
        // A channel that another clip has taken over no longer plays this one.
        if (channel != null && channel.clip == this && channel.audioSource != null && channel.audioSource.isPlaying)
        {
            return true;
        }

        // The timing fallback also reports true when the channel was reused or never assigned. For
        // example, a 2 s clip created at t = 10 counts as playing until t = 12 by time alone.
        if (Time.time - startTime <= clip.length)
        {
            return true;
        }

        return false;
    }
    
    public float getRemainingTime()
    {
        // Goes negative past the clip length. For example, a 2 s clip at 3 s elapsed returns -1.
        return clip.length - (Time.time - startTime);
    }

    public float getClipTime()
    {
        // The modulo gives the position within the current loop. For example, 5 s elapsed on a 2 s
        // clip gives 1 s.
        return (Time.time - startTime) % clip.length;
    }

    public void setClipTime(float ptime)
    {
         	// Resetting the start time makes later timing queries count from the seek.
         	// getRemainingTime then reports the full clip length, not the length minus ptime.
         	startTime = Time.time;
         	// Requires a channel to be assigned, which happens only once a bus has accepted this
         	// clip.
         	channel.audioSource.time = ptime;
         	
         	DebugScript.DebugConsole.Print ("Synced Clip to: " + ptime);
    }

    public void stopPlaying()
    {
        // Acts only if the channel still belongs to this clip, so stopping an old ClipManager
        // cannot cut the newer sound now on its channel.
        if (channel != null && channel.clip == this)
        {
            // Looping is turned off first so the source stays stopped and a reused channel does
            // not keep the old loop flag.
            channel.audioSource.loop = false;
            channel.audioSource.Stop();
        }
    }
}

/// <summary>
/// Main class of AudioEngine. This function is the main medium of interactions with the audioclips. Used to set bus volume
/// </summary>
public class AudioBus
{
    //Public variables


    public GameObject channelTarget;
    /// <summary>
    /// Summed spectrum of the last mixChannel call. It is reallocated on every mix, so it holds
    /// only that mix's totals.
    /// </summary>
    public float[] spectrumData;
    public float minDistance;
    public float maxDistance;
    public AudioChannel[] AudioChannels;
    public int maxVoices;
    /// <summary>
    /// Created on first use by a crossfade or fade play and shared by every later play on this bus.
    /// </summary>
    public Crossfade crossFader;

    /// <summary>
    /// Multiplies each channel's target volume. For example, a bus at 0.6 plays a clip with volume
    /// 0.5 at 0.3.
    /// </summary>
    public float busVolume = 1.0f;

    //Private Variables
    private int spectrumSamples = 32;
    /// <summary>
    /// When a summed spectrum bin reaches this value, mixChannel lowers the channel by the amount
    /// of the excess.
    /// </summary>
    private float dynamicMixerThreshold = 0.2f;
    private bool occlusion;

    //Constructor
    public AudioBus(int amaxVoices, float abusVolume, GameObject achannelTarget, float aminDistance = 3, float amaxDistance = 500, bool aocclusion = false)
    {
        channelTarget = achannelTarget;
        maxVoices = amaxVoices;
        busVolume = abusVolume;
        minDistance = aminDistance;
        maxDistance = amaxDistance;
        occlusion = aocclusion;
        // Channels are created lazily, so slots stay null until a clip first needs them.
        AudioChannels = new AudioChannel[maxVoices];
        spectrumData = new float[spectrumSamples];
    }
    

    //Queries
    public void playClip(ClipManager clipToPlay, bool crossfade, bool fade, GameObject customtarget)
    {
        // Returns the first slot that is empty or whose source has stopped, or -1 when every
        // channel is busy, in which case the clip is silently not played.
        int index = getUnusedChannel();                                                         //Get free index for an audio source on this Bus
        
        //Play
        if (index != -1)                                                                        //If there is a free channel, -1 is failed
        {

            // An existing channel is reconfigured in place. newChannel keeps its AudioSource
            // unless the target object changed.
            if (AudioChannels[index] != null)
            {
                // A caller-given target places the source on that object; otherwise the bus
                // default target is used.
                if (customtarget != null)
                {
                    AudioChannels[index].newChannel(this, customtarget, clipToPlay, minDistance, maxDistance);
                }
                else
                {
                    AudioChannels[index].newChannel(this, channelTarget, clipToPlay, minDistance, maxDistance);
                }
            } else {
                if (customtarget != null)
                {
                    AudioChannels[index] = new AudioChannel(this, customtarget, clipToPlay, minDistance, maxDistance);
                }
                else
                {
                    AudioChannels[index] = new AudioChannel(this, channelTarget, clipToPlay, minDistance, maxDistance);
                }
            }

            // Crossfade and fade share one Crossfade component per bus, attached to the "Intro"
            // object.
            if (crossfade || fade)
            {
                if (crossFader == null)
                {
                    // Each bus that fades adds its own Crossfade component to "Intro", which is
                    // then linked back to this bus.
                    crossFader = GameObject.Find("Intro").AddComponent<Crossfade>();
                    crossFader.audioBus = this;
                }

                if (crossfade)
                {
                    crossFader.CrossFade(AudioChannels[index]);
                } else {
                    crossFader.FadeInChannel(AudioChannels[index]);
                }
            }

            // The Occluder is added once per channel and kept for later clips on that channel.
            if (occlusion)
            {
                AudioChannels[index].Occlusion();
            }
                // Play is called after the fade hand-off, so the Crossfade component already knows
                // the channel when playback starts.
                AudioChannels[index].Play();                                                                          //Play Clip
           
            
           
           
           
            
        }
    }

    private int getUnusedChannel()
    {
        for (int i = 0; i < maxVoices; i++)
        {
            if (AudioChannels[i] == null)
            {
                return i;                                                               //Empty Source
            }

            // A stopped source counts as free even if its ClipManager still reports playing by
            // time.
            if (!AudioChannels[i].audioSource.isPlaying)
            {
                return i;                                                               //Unused Source
            }
        }
        // -1 tells playClip that all maxVoices channels are busy.
        return -1;
    }

    /// <summary>
    /// Set the volume of this bus. This will also set the volume of any sound playing on this bus.
    /// </summary>
    public void Volume(float volume)
    {
        // The new bus volume also applies to later plays, because newChannel reads it for each
        // one.
        busVolume = volume;
        foreach (AudioChannel c in AudioChannels)
        {
            if (c != null)
            {
                // Channels that are not playing are rescaled too, using their last target volume.
                c.setChannelVolume(c.targetVolume * busVolume);
            }
        }
    }

    public void Stop()
    {
        foreach (AudioChannel c in AudioChannels)
        {
            if (c != null)
            {
                // Only playing channels are touched; stopped ones keep their state.
                if (c.audioSource.isPlaying)
                {
                    // Once a bus has faded anything, all of its stops become fades, including
                    // channels that were not started with a fade.
                    if (crossFader != null)
                    {
                        crossFader.FadeOutChannel(c);
                    }
                    else
                    {
                        c.audioSource.Stop();
                    }
                }
            }
        }
    }

    //Mixer things

    public void mixChannel(AudioChannel channel, int channelPosition){

        string specData = string.Empty;

        // For each of the 32 bins, the spectra of all playing channels on the bus are summed.
        spectrumData = new float[spectrumSamples];
        for (int i = 0; i < maxVoices; i++)
        {
            if (AudioChannels[i] != null && AudioChannels[i].audioSource.isPlaying)
            {
                for (int j = 0; j < spectrumSamples; j++) {
                    // Calling getSpectrumData with j = 0 first refreshes each channel's spectrum
                    // buffer before the other bins are read.
                    spectrumData[j] += AudioChannels[i].getSpectrumData(j);
                }
            }
        }
        for (int i = 0; i < spectrumSamples; i++)
        {
            // The given channel is added on top. It counts twice if it is already one of the
            // playing channels.
            spectrumData[i] += channel.getSpectrumData(i);
            specData = specData + spectrumData[i] + "~";             
            // Only the first bin to reach the threshold adjusts the volume, and the loop then
            // stops.
            if (spectrumData[i] >= dynamicMixerThreshold)
            {
                // For example, a bin total of 0.35 on a bus at 1.0 gives 1.0 - 0.15 = 0.85. Totals
                // far above the threshold are clamped to 0 by setChannelVolume.
                channel.setChannelVolume(busVolume - (spectrumData[i] - dynamicMixerThreshold));
                break;
            }
        }
        // The channel is stored at the given slot, replacing whatever channel was there.
        AudioChannels[channelPosition] = channel;
    }
}

public class AudioChannel
{
    public AudioBus bus;
    public ClipManager clip;
    public AudioSource audioSource;
    public float[] spectrumData;
    /// <summary>
    /// The clip's volume before bus scaling. Bus volume changes multiply this value again.
    /// </summary>
    public float targetVolume;
    /// <summary>
    /// Created by Occlusion on first need and reused for the channel's later clips.
    /// </summary>
    public Occluder occluder;

    public AudioChannel(AudioBus abus, GameObject target, ClipManager aclip, float aminDistance, float amaxDistance, int aspectrumSamples = 64)
    {
        newChannel(abus, target, aclip, aminDistance, amaxDistance,aspectrumSamples);
    }

    /// <summary>
    /// Creates a new channel from this one. Reusable voice instances to lower garbage and loading
    /// </summary>
    public void newChannel(AudioBus abus, GameObject target, ClipManager aclip, float aminDistance, float amaxDistance, int aspectrumSamples = 64)
    {
        //If we don't have a source creat one
        if (audioSource == null)
        {
            // A new channel adds its AudioSource to the target on first use.
            audioSource = target.AddComponent<AudioSource>();
        }
        else if (audioSource.gameObject != target)
        {
            //Changed locations
            UnityEngine.Object.Destroy(audioSource);
            // When the target object changes, the old source is destroyed and a fresh one is added
            // on the new target.
            audioSource = target.AddComponent<AudioSource>();
        }

        
        

        bus = abus;
        clip = aclip;
        // This back-reference is what ClipManager checks before reporting playback or stopping, so
        // an older ClipManager loses control of this channel here.
        clip.channel = this;                //Attach this channel to the newly made clip so we can attach various methods to the clip
        // Kept apart from the source volume so that bus volume changes can rescale it later.
        targetVolume = clip.volume;

        //Copy clip and parameters into voice
        audioSource.clip = clip.clip;
        audioSource.volume = abus.busVolume * targetVolume;    //Set individual audio source volume to that of the clip scaled by the bus volume
        // For example, an offset of -0.05 plays at pitch 0.95.
        audioSource.pitch = 1.0f + clip.pitchVariance;         //Modify the pitch of the clip a little bit
        audioSource.loop = clip.looping;                       //Set looping based on the clip manager I constructed this voice from   
        // Doppler is turned off, so moving sources or a moving listener do not shift the pitch.
        audioSource.dopplerLevel = 0f;
        audioSource.minDistance = aminDistance;
        // The min distance comes from the bus, but the max distance comes from the clip and not
        // from the amaxDistance argument.
        audioSource.maxDistance = clip.maxDistance;

        //Prepare Spectrum thing for mixer
        spectrumData = new float[aspectrumSamples];
    }

    public float getSpectrumData(int index)
    {
        if (index == 0)
        {
            // Unity fills the whole buffer only when index 0 is requested, so indices 1 and up
            // return data from the last index-0 call. The buffer length of 64 must stay a power of
            // two for GetSpectrumData.
            audioSource.GetSpectrumData(spectrumData, 0, FFTWindow.Triangle);
        }
 

        // Multiplies by 10 and rounds to two decimals. For example, 0.0123 becomes Round(12.3) =
        // 12, then 0.12.
        return (Mathf.Round(spectrumData[index] * 1000)) / 100;
    }

    public void setChannelVolume(float volume)
    {
        // A negative result from mixChannel is clamped here to silence.
        if (volume < 0)
        {
            volume = 0;
        }
        audioSource.volume = volume;
    }

    public void Play()
    {
        audioSource.Play();
    }

    public void Occlusion()
    {
        if (occluder == null)
        {
            // The Occluder goes on the source's object and is given this channel and its bus
            // before Initialize runs.
            occluder = audioSource.gameObject.AddComponent<Occluder>();
            occluder.occludeChannel = this;
            occluder.occludeBus = this.bus;
            occluder.Initialize();
        }
    }

}
