/*
 * Wires the on-screen touch controls to the scene's MyPlayerUIController by adding EventTrigger
 * entries in code at start. Moving, firing and crawling are hold controls: entering a button
 * starts the action, and leaving it returns to idle or clears the pressed flag. Jump fires once on
 * pointer down.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AssignCanvasUIMethods : MonoBehaviour
{

    public EventTrigger forwardButton,
                            backButton,
                            jumpButton,
                             crawlButton,
                             attackButton;

    public Button
        changeWeapon,
        inventoryButton,
        pauseButton;

    // Use this for initialization
    void Start()
    {

        // Each call to SetMethods adds a further set of entries, so calling it twice would run
        // every action twice per event.
        SetMethods();

    }

    public void SetMethods()
    {

        // The first MyPlayerUIController found is captured by every lambda below. If none exists,
        // the captured value is null and each callback would throw when triggered.
        MyPlayerUIController _playerUIController = FindObjectOfType<MyPlayerUIController>();

        //forward button
        EventTrigger.Entry entry = new EventTrigger.Entry();
        // PointerEnter is used rather than PointerDown, so movement lasts exactly while the
        // pointer is over the button.
        entry.eventID = EventTriggerType.PointerEnter;
        entry.callback.AddListener((eventData) => { _playerUIController.MoveForward(); });
        forwardButton.triggers.Add(entry);


        // A new Entry is needed for each event. The previous object is already in the triggers
        // list, so changing it would alter that registered entry.
        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerExit;
        // Leaving either move button sets the player idle, whatever the other move button is
        // doing.
        entry.callback.AddListener((eventData) => { _playerUIController.Idle(); });
        forwardButton.triggers.Add(entry);


        //backbutton
        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerEnter;
        entry.callback.AddListener((eventData) => { _playerUIController.MoveBack(); });
        backButton.triggers.Add(entry);


        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerExit;
        entry.callback.AddListener((eventData) => { _playerUIController.Idle(); });
        backButton.triggers.Add(entry);



        //jumpbutton
        entry = new EventTrigger.Entry();
        // Jump has no release entry, so it fires once per press.
        entry.eventID = EventTriggerType.PointerDown;
        entry.callback.AddListener((eventData) => { _playerUIController.Jump(); });
        jumpButton.triggers.Add(entry);



        //attackbutton
        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerEnter;
        // Firing is a held flag, not a single shot: it stays true until the pointer leaves the
        // attack button.
        entry.callback.AddListener((eventData) => { _playerUIController.FireIsPressed = true; });
        attackButton.triggers.Add(entry);


        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerExit;
        entry.callback.AddListener((eventData) => { _playerUIController.FireIsPressed = false; });
        attackButton.triggers.Add(entry);


        //crawlbutton
        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerEnter;
        // Crouching stays on while the pointer remains over the button.
        entry.callback.AddListener((eventData) => { _playerUIController.CrawlIsPressed = true; });
        crawlButton.triggers.Add(entry);


        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerExit;
        entry.callback.AddListener((eventData) => { _playerUIController.CrawlIsPressed = false; });
        crawlButton.triggers.Add(entry);

    }
}
