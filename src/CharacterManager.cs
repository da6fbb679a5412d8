/*
 * Switches control among three characters. Start copies the inspector objects into static fields
 * and selects character 1. Each characterchange method tags the chosen character Player and the
 * other two OtherPlayer, and retargets the follow camera and the map camera. It then records the
 * number in UIController.characternumber, sets the header sprite and currentCharacter, and enables
 * the g1 to g3 buttons. SetFollowPlayer finds objects by tag, so it only works after that tagging.
 * spritechange opens and closes the selector panel.
 */
using UnityEngine;
using UnityStandardAssets.Utility;
using UnityStandardAssets.Characters.ThirdPerson;
using UnityEngine.UI;

public class CharacterManager : MonoBehaviour {

    /// <summary>
    /// Static, so the selection is readable without a reference; each instance's Start overwrites
    /// the three character fields with its own objects.
    /// </summary>
    public static GameObject currentCharacter;
    public static GameObject character1;
    public static GameObject character2;
    public static GameObject character3;
    public GameObject character1obj;
    public GameObject character2obj;
    public GameObject character3obj;
    public GameObject camerachange;
    public GameObject mapcamerachange;
    public Image headerchange;
    public Sprite character1header;
    public Sprite character2header;
    public Sprite character3header;
    public GameObject characterchange_sprite;
    public float changevalue;
    public bool changesprite;
    public GameObject gunFireButton;

    public bool AIFollowPlayer;
    // Use this for initialization
    void Start () {

        character1 = character1obj;
        character2 = character2obj;
        character3 = character3obj;
            characterchange1();
    }

	// Update is called once per frame
	void Update () {
	
	}

    public void spritechange()
    {
        // Calls alternate on changesprite: a closed panel plays characchange and enables g1 to g3,
        // and an open one plays minuschange and disables them.
        if (!changesprite)
        {
            
            characterchange_sprite.GetComponent<Animator>().Play("characchange");
            changesprite = true;
            GameObject.Find("g1").GetComponent<Button>().enabled= true;
            GameObject.Find("g2").GetComponent<Button>().enabled = true;
            GameObject.Find("g3").GetComponent<Button>().enabled = true;
        }
        else if (changesprite){

            characterchange_sprite.GetComponent<Animator>().Play("minuschange");
            changesprite = false;
            GameObject.Find("g1").GetComponent<Button>().enabled = false;
            GameObject.Find("g2").GetComponent<Button>().enabled = false;
            GameObject.Find("g3").GetComponent<Button>().enabled = false;
        }
        
    }

    /// <summary>
    /// Closes without checking changesprite, so on an already closed panel minuschange plays again.
    /// </summary>
    public void spritechangetozero()
    {
        characterchange_sprite.GetComponent<Animator>().Play("minuschange");
        changesprite = false;
        GameObject.Find("g1").GetComponent<Button>().enabled = false;
        GameObject.Find("g2").GetComponent<Button>().enabled = false;
        GameObject.Find("g3").GetComponent<Button>().enabled = false;
        

    }



    public void characterchange1()
    {
        // Logged before characternumber is updated, so this shows the previously selected
        // character.
        Debug.Log(UIController.characternumber);
        character1.gameObject.tag = "Player";
        character2.gameObject.tag = "OtherPlayer";
        character3.gameObject.tag = "OtherPlayer";
        camerachange.GetComponent<DoneCameraMovement>().player = character1.transform;
        mapcamerachange.GetComponent<FollowTarget>().target = character1.transform;
        UIController.characternumber = 1;
        headerchange.sprite = character1header;
        currentCharacter = character1;

        if (AIFollowPlayer)
        {
            SetFollowPlayer();
        }
        // Only character 1 shows the gun fire button; characters 2 and 3 hide it, in each case
        // only when it is assigned.
        if (gunFireButton)
        {
            gunFireButton.SetActive(true);
        }
        // GameObject.Find returns only active objects, so g1 to g3 must be active in the scene or
        // these lines throw a NullReferenceException.
        GameObject.Find("g1").GetComponent<Button>().enabled = true;
        GameObject.Find("g2").GetComponent<Button>().enabled = true;
        GameObject.Find("g3").GetComponent<Button>().enabled = true;

    }
    public void characterchange2()
    {
        Debug.Log(UIController.characternumber);
        character1.gameObject.tag = "OtherPlayer";
        character2.gameObject.tag = "Player";
        character3.gameObject.tag = "OtherPlayer";
        camerachange.GetComponent<DoneCameraMovement>().player = character2.transform;
        mapcamerachange.GetComponent<FollowTarget>().target = character2.transform;
        UIController.characternumber = 2;
        headerchange.sprite = character2header;
        currentCharacter = character2;

        if (AIFollowPlayer)
        {
            SetFollowPlayer();
        }

        GameObject.Find("g1").GetComponent<Button>().enabled = true;
        GameObject.Find("g2").GetComponent<Button>().enabled = true;
        GameObject.Find("g3").GetComponent<Button>().enabled = true;
        if (gunFireButton)
        {
            gunFireButton.SetActive(false);
        }
    }
    public void characterchange3()
    {
        Debug.Log(UIController.characternumber);
        character1.gameObject.tag = "OtherPlayer";
        character2.gameObject.tag = "OtherPlayer";
        character3.gameObject.tag = "Player";
        camerachange.GetComponent<DoneCameraMovement>().player = character3.transform;
        mapcamerachange.GetComponent<FollowTarget>().target = character3.transform;
        UIController.characternumber = 3;
        headerchange.sprite = character3header;
        currentCharacter = character3;

        if (AIFollowPlayer)
        {
            SetFollowPlayer();
        }

        GameObject.Find("g1").GetComponent<Button>().enabled = true;
        GameObject.Find("g2").GetComponent<Button>().enabled = true;
        GameObject.Find("g3").GetComponent<Button>().enabled = true;
        if (gunFireButton)
        {
            gunFireButton.SetActive(false);
        }
    }

    /// <summary>
    /// Runs only when AIFollowPlayer is set; otherwise the characters keep whatever control
    /// components they had.
    /// </summary>
    public void SetFollowPlayer()
    {
        // Every OtherPlayer follows the Player by AI, with its NavMeshAgent on and manual input
        // off, and the Player gets the reverse. With several objects tagged Player, only one of
        // them would be used.
        foreach (GameObject obj in GameObject.FindGameObjectsWithTag("OtherPlayer"))
        {
            obj.GetComponent<AICharacterControl>().target = GameObject.FindGameObjectWithTag("Player").transform;
            obj.GetComponent<AICharacterControl>().enabled = true;
            obj.GetComponent<ThirdPersonUserControl>().enabled = false;
            obj.GetComponent<NavMeshAgent>().enabled = true;
        }
        GameObject.FindGameObjectWithTag("Player").GetComponent<AICharacterControl>().enabled = false;
        GameObject.FindGameObjectWithTag("Player").GetComponent<ThirdPersonUserControl>().enabled = true;
        GameObject.FindGameObjectWithTag("Player").GetComponent<NavMeshAgent>().enabled = false;

        // The 2D arrow of the object named GameManager is retargeted to the new player as well.
        GameObject.Find("GameManager").GetComponent<GameManager>().arrow2D.GetComponent<FollowTarget>().target = GameObject.FindGameObjectWithTag("Player").transform;
    }
}
