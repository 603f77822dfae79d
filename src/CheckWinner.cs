/*
 * Runs one gacha draw. The first object tagged GumBall to enter the trigger becomes the winner,
 * and its name is parsed as the character number. Update starts WaitDrop once. WaitDrop stages the
 * drop and the award over 6 seconds, stores the character in PlayerPrefs and at the end sets the
 * static CharacterWon. OnEnable clears all of this, so each enable allows a fresh draw.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CheckWinner : MonoBehaviour {
    /// <summary>
    /// Static flag that other code can poll. It is set true only at the end of WaitDrop and cleared
    /// in OnEnable.
    /// </summary>
    public static bool CharacterWon = false;
    public bool GotOne;
    public int CharNumber;
    public GameObject TheWinner;
    int moveOnce;

    public GameObject BlackCoverMe, BlackCoverAward;

    public GameObject Award;

    public GameObject CharImageAwarded;
    public Sprite[] Chars;
    public Color BackToBlack, BackToBlackTrans;
    public GameObject Machine, GumBalls,FullGumBall;



    void OnEnable() {
        GotOne = false;
        CharNumber = 0;
        TheWinner = null;
        moveOnce = 0;
        CharacterWon = false;
        Machine.SetActive(true);
        GumBalls.SetActive(true);
        BlackCoverMe.SetActive(true);

    }

    void OnTriggerEnter2D(Collider2D thing) {

        // GotOne lets only the first gum ball count. Its name must be an integer, since int.Parse
        // throws otherwise, and that number indexes Chars.
        if ((thing.tag == "GumBall")&&(GotOne == false))
        {
            CharNumber = int.Parse(thing.name);
            TheWinner = thing.gameObject;
            GotOne = true;
            

        }

    }

    void Update()
    {
        // moveOnce starts WaitDrop once per draw, even though GotOne stays true after the first
        // trigger.
        if ((moveOnce == 0)&&(GotOne))
        {
            moveOnce = 1;
            StartCoroutine(WaitDrop());
        }
    }

    IEnumerator WaitDrop()
    {


        // The waits are 0.7, 0.7, 0.5, 3.1 and 1 seconds, 6 seconds in all before CharacterWon is
        // set.
        yield return new WaitForSeconds(0.7f);
        TheWinner.transform.position = new Vector3(0f, -2.5f, 0f);
        yield return new WaitForSeconds(0.7f);
        BlackCoverMe.SetActive(false);
        BlackCoverMe.GetComponent<SpriteRenderer>().color = BackToBlack;

        BlackCoverAward.SetActive(true);
        CharImageAwarded.GetComponent<SpriteRenderer>().sprite = Chars[CharNumber];
        yield return new WaitForSeconds(0.5f);
        TheWinner.SetActive(false);
        Award.SetActive(true);
        yield return new WaitForSeconds(3.1f);
        Award.GetComponent<GrowGlow>().enabled = false;
        Award.GetComponent<GrowGlowBack>().enabled = true;
        // CheckAlive reads this "Character" + N + "Unlocked" key to hide the ball that was won.
        PlayerPrefs.SetInt("WhichCharacter", CharNumber);
        PlayerPrefs.SetInt("Character" + CharNumber + "Unlocked", 1);
        yield return new WaitForSeconds(1f);
        Award.SetActive(false);
        BlackCoverAward.GetComponent<SpriteRenderer>().color = BackToBlackTrans;
        BlackCoverAward.SetActive(false);
        Machine.SetActive(false);
        GumBalls.SetActive(false);
        Award.GetComponent<GrowGlow>().enabled = true;
        Award.GetComponent<GrowGlowBack>().enabled = false;
        FullGumBall.SetActive(false);
        CharacterWon = true;
    }


}
