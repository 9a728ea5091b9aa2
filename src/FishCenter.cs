/*
 * Drives a fish built from a child Mouse. A click sets the AirplaneScript speed, plays a tap sound
 * and raises onMouseTap, and entering a border rerolls the fish type among stored fish keys.
 * StartSwim picks a random speed and marks the fish as started, so later border entries reset the
 * engine speed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public delegate void EmptyHandler();
public class FIshCenterScript : MonoBehaviour
{
    public Mouse mouse;
    public float minAngle, maxAngle, maxFishSpeed, minFishSpeed;

    Vector2 defStay;
    float currentSpeed;
    private AudioSource tapSound;
    private AirplaneScript myEngine;

    public event EmptyHandler onMouseTap;

    void Start()
    {
        defStay = transform.position;

        if (!mouse)
            mouse = transform.GetChild(0).GetComponent<Mouse>();

        // Seeding fish_1 and fish_2 guarantees that the reroll loop in Fish_onBorderEnter can find
        // a key.
        if(!PlayerPrefs.HasKey("fish_1"))
        {
            PlayerPrefs.SetInt("fish_1", 1);
        }

        if (!PlayerPrefs.HasKey("fish_2"))
        {
            PlayerPrefs.SetInt("fish_2", 1);
        }

        mouse.onBorderEnter += Fish_onBorderEnter;
        mouse.onMouseClick += Fish_onFishClick;

        tapSound = GetComponent<AudioSource>();
        myEngine = GetComponent<AirplaneScript>();

        myEngine.Speed = 0;

        tapSound.volume = StaticData.Sound;
    }

    private void Fish_onFishClick()
    {
        /**
         * КОСТЫЛЬ
         */
        myEngine.Speed = 0.09f;
        tapSound.Play();
        onMouseTap();
    }

    private bool isStarted;
    private void Fish_onBorderEnter()
    {
        // The integer Range excludes 11, so index runs from 1 to 10. The loop retries until
        // fish_index exists, so drawing 7 with only fish_1 and fish_2 set draws again.
        int index = UnityEngine.Random.Range(1, 11);
        while (!PlayerPrefs.HasKey("fish_" + index))
        {
            index = UnityEngine.Random.Range(1, 11);
        }
        
        mouse.SetFishType(index);

        // Before StartSwim, the speed keeps whatever value Start or a click left it at.
        if (isStarted && myEngine != null)
            myEngine.Speed = 0.06f;
    }

    void Update()
    {

    }

    public void StartSwim()
    {
        currentSpeed = UnityEngine.Random.Range(minFishSpeed, maxFishSpeed);

        if (myEngine != null)
            myEngine.Speed = 0.06f;

        isStarted = true;
    }

    IEnumerator SwimCoroutine()
    {
        while (true)
        {
            // Each fixed step moves the mouse up by currentSpeed in local space.
            mouse.transform.localPosition = new Vector3(mouse.transform.localPosition.x,
                                                        mouse.transform.localPosition.y + currentSpeed,
                                                        mouse.transform.localPosition.z);
            yield return new WaitForFixedUpdate();
        }
    }
}
