/*
 * Drives the main menu and shares the flags that Update reads. A timed splash shows two logos in
 * turn and then reveals the menu, showing the continue button only if a save file exists. The hint
 * screen fades a blur in and out, and the goddess loading screen can be cancelled. The music mixer
 * volume eases toward a normal level, or toward silence once a fade-out is requested.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.IO;
using UnityStandardAssets.ImageEffects;

public class MenuEventHandler : MonoBehaviour
{
    public Canvas lc;
    public ColorOverlay colorOver;
    public Button continueButton;
    public Button startButton;
    public Button beb;
    public bool fadeSoundOut = false;
    public AudioMixer allMusic;
    public GameObject mainScreenHolder;
    public GameObject hintScreenHolder;
    public GameObject backButton;
    public GameObject hintButton;
    public GameObject splash0;
    public GameObject splash1;
    public bool goddessScreen = false;
    public bool hintScreen = false;
    public Text backText;
    /// <summary>
    /// Counts down from 6.5 seconds. splash1 is hidden below 3 and splash0 below 0, which ends the
    /// splash.
    /// </summary>
    private float splashTimer = 6.5f;
    private bool splash = true;
    public Blur bl;
    private float blTime = 0;
    public AudioSource music;

    private float logoOpacity = 0;

    /// <summary>
    /// Both paths show the loading canvas, hide this canvas and start the color overlay transition.
    /// Only the non-goddess path hides the button group and fades the music. Only the goddess path
    /// sets goddessScreen, which lets Update offer a cancel.
    /// </summary>
    public void ActivateLoadingScreen(bool goddess = false)
    {
        if (!goddess)
        {
            beb.transform.parent.gameObject.SetActive(false);
            fadeSoundOut = true;
        }
        else
        {
            goddessScreen = true;
        }
        lc.enabled = true;
        GetComponent<Canvas>().enabled = false;
        colorOver.transition = true;

        if (GameManager.Instance.usingGamepad && goddess)
        {
            EventSystem.current.SetSelectedGameObject(beb.gameObject);
        }
    }

    public void FadeAudio()
    {
        fadeSoundOut = true;
    }

    public void ToggleHintScreen()
    {
        if (hintScreen)
        {
            hintScreen = false;
            hintScreenHolder.SetActive(false);
            mainScreenHolder.SetActive(true);
            // Setting blTime to 9 makes Update ramp the blur back down from full strength. Update
            // disables the blur once blTime reaches 0.
            blTime = 9;

            if (GameManager.Instance.usingGamepad)
            {
                EventSystem.current.SetSelectedGameObject(hintButton);
            }
        }
        else
        {
            hintScreen = true;
            hintScreenHolder.SetActive(true);
            mainScreenHolder.SetActive(false);
            bl.enabled = true;
            blTime = 0;
            if (GameManager.Instance.usingGamepad)
            {
                EventSystem.current.SetSelectedGameObject(backButton);
            }
        }
    }

    void Update()
    {
        float prevVol;
        allMusic.GetFloat("vol", out prevVol);

        if (splash)
        {
            // During the splash, gamepad selection is cleared every frame so no button can be
            // pressed before the menu is revealed.
            if (GameManager.Instance.usingGamepad)
            {
                EventSystem.current.SetSelectedGameObject(null);
            }

            splashTimer -= Time.deltaTime;
            splash1.transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, logoOpacity);
            splash0.transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, logoOpacity);
            
            if (splashTimer < 3)
            {
                splash1.SetActive(false);
            }
            if (splashTimer < 0)
            {
                splash0.SetActive(false);
                splash = false;
                if (!File.Exists(Application.persistentDataPath + "/havalana.dat"))
                {
                    continueButton.gameObject.SetActive(false);
                }
                else
                {
                    continueButton.gameObject.SetActive(true);
                    EventSystem.current.SetSelectedGameObject(continueButton.gameObject);
                }
                music.Play();
            }

            // Both logos share one opacity value. It rises at 1.7 per second while the timer is
            // above 4.5, or between 3 and 1.5, and falls at 2 per second otherwise. Each logo
            // therefore fades in (full after about 0.6 seconds) and fades out (gone after 0.5
            // seconds) before it is hidden.
            if (splashTimer > 4.5f | (splashTimer < 3f && splashTimer > 1.5f))
            {
                logoOpacity += Time.deltaTime * 1.7f;
            }
            else
            {
                logoOpacity -= Time.deltaTime * 2f;
            }

            logoOpacity = Mathf.Clamp01(logoOpacity);
        }
        else
        {
            if (hintScreen)
            {
                // The blur iteration count is the floor of blTime. It rises at 35 per second to
                // about 9, so it reaches full in roughly a quarter second. On leaving the hint
                // screen it falls at 45 per second.
                if (blTime < 9)
                {
                    blTime += Time.deltaTime * 35f;
                }
                bl.iterations = Mathf.FloorToInt(blTime);
            }
            else if (blTime > 0)
            {
                blTime -= Time.deltaTime * 45f;
                bl.iterations = Mathf.FloorToInt(blTime);
            }
            else
            {
                bl.enabled = false;
                blTime = 0;
            }

			if (goddessScreen)
            {
                if (GameManager.Instance.usingGamepad)
                {
                    backText.text = "press B to cancel";
                }
                else
                {
                    backText.text = "press esc to cancel";
                }
                // Cancelling undoes ActivateLoadingScreen's goddess path: it shows the menu canvas
                // again, stops the overlay transition, hides the loading canvas and reselects the
                // start button.
                if (GameManager.Instance.ia.Special.WasPressed || Input.GetKeyDown(KeyCode.Escape))
                {
                    goddessScreen = false;
                    GetComponent<Canvas>().enabled = true;
                    colorOver.transition = false;
                    EventSystem.current.SetSelectedGameObject(startButton.gameObject);
                    lc.enabled = false;
                }
            }

            if (!fadeSoundOut)
            {
                // The mixer's "vol" parameter eases each frame toward 2.5. After a fade-out
                // request it eases more slowly toward -100 instead.
                allMusic.SetFloat("vol", Mathf.Lerp(prevVol, 2.5f, Time.deltaTime * 2.5f));
            }
            else
            {
                allMusic.SetFloat("vol", Mathf.Lerp(prevVol, -100, Time.deltaTime * 0.7f));
            }
        }
    }

    void Start()
    {
        splash1.transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 0);
    }
}
