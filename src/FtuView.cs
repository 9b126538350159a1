/*
 * Runs two scripted tutorials as numbered steps. The first moves a hand sprite with tweens and
 * feeds its position to the camera's MoveScript as a simulated press, drag and release. Each of
 * its steps schedules the next with Invoke, and any real press skips to the end. The second starts
 * once the camera rises past y 10. It freezes the game with timeScale 0 and advances through
 * coroutines that wait on real time. stepValidated performs the current step and then increments
 * currentFtuStep, so each call moves one step on.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using strange.extensions.mediation.impl;

public class FtuView : EventView
{
    public const string SCREEN_TOUCHED = "FtuView.screenTouched";
    /// <summary>
    /// Static, so it outlives this object. It is set while a tutorial plays and cleared when either
    /// one ends, and stepValidated does nothing while it is clear.
    /// </summary>
    public static bool ftuRunning = false;
    /// <summary>
    /// 1 for the first tutorial, 2 once startSecondFtu has switched over.
    /// </summary>
    protected int currentFtuNumber = 1;
    private TweenPosition handTweenPosition;
    private TweenPosition headerTweenPosition;
    private Transform handSprite;
    private Transform headerSprite;
    private GameObject trapSign;
    private UILabel descriptionText;
    /// <summary>
    /// Index of the next step stepValidated will run, not the one on screen, because it is
    /// incremented at the end of each call.
    /// </summary>
    private int currentFtuStep;

    private float ratio;
    private Vector2 panelLocalSize;
    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();

        // ratio is 768 divided by the panel's view height, times the camera's orthographic size;
        // for example, a view height of 1536 and a size of 2 give ratio 1, so panelLocalSize
        // equals the view size.
        ratio = (768.0f / transform.parent.GetComponent<UIPanel>().GetViewSize().y) * transform.parent.FindChild("Camera").GetComponent<Camera>().orthographicSize;
        panelLocalSize = transform.parent.GetComponent<UIPanel>().GetViewSize() * ratio;
        ftuRunning = true;
        descriptionText = transform.Find("header/descriptionText").GetComponent<UILabel>();
        handSprite = transform.Find("hand");
        handSprite.GetComponent<UISprite>().enabled = false;
        headerSprite = transform.Find("header");
        headerSprite.gameObject.SetActive(false);
        trapSign = GameObject.Find("ftu-danger");
        trapSign.SetActive(false);
        handTweenPosition = handSprite.GetComponent<TweenPosition>();
        headerTweenPosition = headerSprite.GetComponent<TweenPosition>();
        handTweenPosition.enabled = true;
        headerTweenPosition.enabled = true;

        // Runs step 0 immediately; every later step of the first tutorial is chained from it by
        // Invoke.
        stepValidated();
    }

    /// <summary>
    /// Shifts the hand's panel-centred local position to a corner origin, divides by ratio and
    /// fixes z at 1 for MoveScript; with ratio 1 and a 1024x768 panel, a hand at (-80, -160) gives
    /// (432, 224, 1).
    /// </summary>
    private Vector3 calculMousePosition()
    {
        Vector3 mousePosition = new Vector3(handSprite.localPosition.x + panelLocalSize.x / 2, handSprite.localPosition.y + panelLocalSize.y / 2, handSprite.localPosition.z);
        return new Vector3(mousePosition.x / ratio, mousePosition.y / ratio, 1);
    }

    public void Update()
    {
        // Repeats every frame while the first tutorial is still marked running, because
        // startSecondFtu only switches over once ftuRunning is clear.
        if (Camera.main.transform.position.y > 10 && currentFtuNumber == 1)
        {
            startSecondFtu();
            headerSprite.gameObject.SetActive(true);
            handSprite.gameObject.SetActive(false);
        }

        // While the drag tweens of steps 2 to 6 play, the hand's position is fed to MoveScript
        // each frame, so the simulated thumbstick follows it between the press of step 1 and the
        // release of step 7.
        if (currentFtuNumber == 1 && currentFtuStep >= 3 && currentFtuStep <= 7)
        {
            MoveScript moveScript = GameObject.Find("DONT_TOUCH/Main Camera").GetComponent<MoveScript>();
            moveScript.MouseButton(calculMousePosition());
        }
        // A real press cancels the pending Invoke before jumping to step 9, so no leftover timer
        // can run another step afterwards.
        if (currentFtuNumber == 1 && currentFtuStep < 9 && Input.GetMouseButtonDown(0))
        {
            currentFtuStep = 9;
            headerTweenPosition.PlayReverse();
            CancelInvoke("stepValidated");
            stepValidated();
        }
    }

    public void stepValidated()
    {
        if (!ftuRunning)
            return;
        // Each tween starts where the previous one was aimed, so the hand moves continuously from
        // point to point.
        handTweenPosition.from = handTweenPosition.to;

        MoveScript moveScript = GameObject.Find("DONT_TOUCH/Main Camera").GetComponent<MoveScript>();
        if (currentFtuNumber == 1)
        {
            switch (currentFtuStep)
            {
                case 0:
                    // The header starts one sprite height above its resting position and slides
                    // down into view.
                    headerTweenPosition.from = new Vector3(headerSprite.localPosition.x, headerSprite.localPosition.y + headerSprite.GetComponent<UISprite>().localSize.y, headerSprite.localPosition.z);
                    headerSprite.gameObject.SetActive(true);
                    headerTweenPosition.PlayForward();
                    handTweenPosition.duration = 2f;
                    handTweenPosition.delay = 0.5f;
                    // Starts just beyond the right edge of the panel (half its width plus 10) and
                    // slides in.
                    handTweenPosition.from = new Vector3(panelLocalSize.x / 2 + 10, -160f, 0f);
                    handTweenPosition.to = new Vector3(-80f, -160, 0f);
                    descriptionText.text = Branono.ServiceLocator.Instance.Localization.Get("Touch the screen to make a virtual thumbstick appear");
                    Tracker.Instance.TrackFTU(0);
                    handTweenPosition.ResetToBeginning();
                    handTweenPosition.PlayForward();
                    // 3 s covers the 0.5 s delay and the 2 s slide before the next step.
                    Invoke("stepValidated", 3f);
                    break;
                case 1:
                    handTweenPosition.duration = 0.5f;
                    handSprite.GetComponent<UISprite>().enabled = true;
                    handSprite.FindChild("handBase").GetComponent<UISprite>().enabled = false;
                    // Simulated press at where the hand stopped; it is released in step 7, or in
                    // step 9 if skipped.
                    moveScript.MouseButtonDown(calculMousePosition());
                    handTweenPosition.ResetToBeginning();
                    handTweenPosition.PlayForward();
                    Invoke("stepValidated", 1f);
                    break;
                case 2:
                    handTweenPosition.duration = 1f;
                    handTweenPosition.from = handTweenPosition.to;
                    handTweenPosition.to = new Vector3(20f, -60, 0f);
                    handSprite.GetComponent<UISprite>().enabled = true;
                    handSprite.FindChild("handBase").GetComponent<UISprite>().enabled = false;
                    descriptionText.text = Branono.ServiceLocator.Instance.Localization.Get("Adjust the direction of the ball without bursting it!");
                    Tracker.Instance.TrackFTU(1);
                    handTweenPosition.ResetToBeginning();
                    handTweenPosition.PlayForward();
                    Invoke("stepValidated", 1f);
                    break;
                case 3:
                    handTweenPosition.duration = 0.8f;
                    handTweenPosition.delay = 0.05f;
                    handTweenPosition.to = new Vector3(-80f, -60, 0f);
                    handTweenPosition.ResetToBeginning();
                    handTweenPosition.PlayForward();
                    Invoke("stepValidated", 2f);
                    break;
                case 4:
                    handTweenPosition.duration = 1f;
                    handTweenPosition.to = new Vector3(-140f, -120, 0f);
                    handTweenPosition.ResetToBeginning();
                    handTweenPosition.PlayForward();
                    Invoke("stepValidated", 2f);
                    break;
                case 5:
                    handTweenPosition.duration = 0.8f;
                    handTweenPosition.to = new Vector3(-80f, -120, 0f);
                    handTweenPosition.ResetToBeginning();
                    handTweenPosition.PlayForward();
                    Invoke("stepValidated", 1.6f);
                    break;
                case 6:
                    handTweenPosition.duration = 1f;
                    handTweenPosition.to = new Vector3(-80f, -160, 0f);
                    handTweenPosition.ResetToBeginning();
                    handTweenPosition.PlayForward();
                    Invoke("stepValidated", 1f);
                    break;
                case 7:
                    handTweenPosition.duration = 1f;
                    // Ends the simulated drag; the hand then shows its base sprite instead of the
                    // pressing one.
                    moveScript.MouseButtonUp();
                    handSprite.FindChild("handBase").GetComponent<UISprite>().enabled = true;
                    handSprite.GetComponent<UISprite>().enabled = false;
                    descriptionText.text = Branono.ServiceLocator.Instance.Localization.Get("Your turn to dump the paint bucket on Gary!");
                    Tracker.Instance.TrackFTU(2);
                    handTweenPosition.ResetToBeginning();
                    handTweenPosition.PlayForward();
                    Invoke("stepValidated", 1.5f);
                    break;
                case 8:
                    handTweenPosition.duration = 1f;
                    // The hand slides back off the right edge while the header retracts.
                    handTweenPosition.to = new Vector3(panelLocalSize.x / 2 + 10, -160, 0f);
                    headerTweenPosition.PlayReverse();
                    handTweenPosition.ResetToBeginning();
                    handTweenPosition.PlayForward();
                    Invoke("stepValidated", 1f);
                    break;
                case 9:
                    // Final step, also reached directly by a press, so the press of step 1 is released
                    // here too. Nothing further is scheduled.
                    moveScript.MouseButtonUp();
                    // Clearing the flag ends the first tutorial and lets startSecondFtu begin the
                    // second.
                    ftuRunning = false;
                    handSprite.gameObject.SetActive(false);
                    headerSprite.gameObject.SetActive(false);
                    break;
            }
        }
        else
        {
            switch (currentFtuStep)
            {
                case 0:
                    // With timeScale 0, Invoke would not fire, so this tutorial advances through
                    // nextStep, which waits in real time.
                    Time.timeScale = 0;
                    trapSign.SetActive(true);
                    headerTweenPosition.ResetToBeginning();
                    headerTweenPosition.PlayForward();
                    moveScript.hideJoystickForFtu();
                    descriptionText.text = Branono.ServiceLocator.Instance.Localization.Get("Look out for objects that could pierce your balloon!");
                    Tracker.Instance.TrackFTU(3);
                    NGUITools.SetActive(gameObject, true);
                    // The coroutine is started by name with the delay as its argument; it calls
                    // stepValidated when the delay ends.
                    StartCoroutine("nextStep", 2f);
                    break;
                case 1:
                    handSprite.gameObject.SetActive(true);
                    handTweenPosition.from = new Vector3(panelLocalSize.x / 2 + 10, -160, 0f);
                    handTweenPosition.to = new Vector3(-100f, -60, 0f);
                    handTweenPosition.duration = 1f;
                    handTweenPosition.delay = 0.2f;
                    handTweenPosition.ResetToBeginning();
                    handTweenPosition.PlayForward();
                    handSprite.position = new Vector3(panelLocalSize.x / 2 + 10, -160, 0);
                    descriptionText.text = Branono.ServiceLocator.Instance.Localization.Get("Tap the screen twice to activate the shield!");
                    Tracker.Instance.TrackFTU(4);
                    StartCoroutine("nextStep", 1.5f);
                    break;
                case 2:
                    // Steps 2 to 5 swap the pressing and plain hand sprites every 0.15 s to show
                    // two taps.
                    handSprite.GetComponent<UISprite>().enabled = true;
                    handSprite.FindChild("handBase").GetComponent<UISprite>().enabled = false;
                    handSprite.FindChild("tap").GetComponent<UISprite>().enabled = true;
                    StartCoroutine("nextStep", 0.15f);
                    break;
                case 3:
                    handSprite.GetComponent<UISprite>().enabled = false;
                    handSprite.FindChild("handBase").GetComponent<UISprite>().enabled = true;
                    handSprite.FindChild("tap").GetComponent<UISprite>().enabled = false;
                    StartCoroutine("nextStep", 0.15f);
                    break;
                case 4:
                    handSprite.GetComponent<UISprite>().enabled = true;
                    handSprite.FindChild("handBase").GetComponent<UISprite>().enabled = false;
                    handSprite.FindChild("tap").GetComponent<UISprite>().enabled = true;
                    StartCoroutine("nextStep", 0.15f);
                    break;
                case 5:
                    handSprite.GetComponent<UISprite>().enabled = false;
                    handSprite.FindChild("handBase").GetComponent<UISprite>().enabled = true;
                    handSprite.FindChild("tap").GetComponent<UISprite>().enabled = false;
                    StartCoroutine("nextStep", 0.15f);
                    break;
                case 6:
                    handTweenPosition.duration = 2f;
                    handTweenPosition.to = new Vector3(panelLocalSize.x / 2 + 10, -160, 0f);
                    handTweenPosition.ResetToBeginning();
                    handTweenPosition.PlayForward();
                    headerTweenPosition.PlayReverse();
                    StartCoroutine("nextStep", 1.5f);
                    break;
                case 7:
                    Tracker.Instance.TrackFTU(5);
                    trapSign.SetActive(false);
                    ftuRunning = false;
                    // Normal time is restored before the view is destroyed, which also stops any
                    // coroutines running on it.
                    Time.timeScale = 1;
                    Destroy(gameObject);
                    break;
            }
        }
        // Runs after every branch, so a call beyond the last case only advances the counter.
        currentFtuStep++;
    }

    private IEnumerator nextStep(float time)
    {
        yield return StartCoroutine(WaitForRealTime(time));
        stepValidated();
    }

    /// <summary>
    /// Waits on real time, so it keeps counting while timeScale is 0; the outer loop runs only
    /// once.
    /// </summary>
    IEnumerator WaitForRealTime(float delay)
    {
        while (true)
        {
            // For example, a delay of 0.15 started at 10.0 s yields each frame until 10.15 s.
            float pauseEndTime = Time.realtimeSinceStartup + delay;
            while (Time.realtimeSinceStartup < pauseEndTime)
            {
                yield return 0;
            }
            break;
        }
    }

    public int CurrentFtuNumber
    {
        get { return (currentFtuNumber); }
    }

    public void startSecondFtu()
    {
        // Switches only from the first tutorial and only when none is running; it resets the step
        // to 0 and runs the second tutorial's step 0.
        if (currentFtuNumber < 2 && !ftuRunning)
        {
            ftuRunning = true;
            currentFtuNumber = 2;
            currentFtuStep = 0;
            stepValidated();
        }
    }
}
