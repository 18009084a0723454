/*
 * Fades a set of UI images and text in, holds them, fades them out again and then hides
 * craftsmansheep and shows menu. Update adds or subtracts an alpha-only colour step each frame
 * according to ImageState, which starts at Transitioning because that is the enum's first value.
 * Once the first image is opaque, WaitTime waits TimeToWaitForReverse seconds and sets Reverse.
 * Once the first image is transparent again, displayMainMenu swaps the objects.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using TMPro;

public class ImageManager : MonoBehaviour
{
    public List<Image> Images = new List<Image>();
    public List<TextMeshProUGUI> TextFields = new List<TextMeshProUGUI>();
    public SceneManagerLD sceneManager;

    public GameObject craftsmansheep;
    public GameObject menu;

    public string sceneName;
    public float SpeedScaler = 100.0f;
    public float Speed;
    public Color cl_Increment;
    private States ImageState;
    public float TimeToWaitForReverse;

    private void Update()
    {
        // Only alpha is nonzero, so RGB is untouched. Multiplied by Speed again below, alpha moves
        // Speed²/SpeedScaler per second: Speed 10 and scaler 100 give 1 per second.
        cl_Increment = new Color(0, 0, 0, Speed / SpeedScaler);


        if (ImageState == States.Transitioning)
        {

            foreach (Image img in Images)
            {
                img.color += cl_Increment * Time.deltaTime * Speed;
                
            }
            foreach (TextMeshProUGUI tmpro in TextFields)
            {
                tmpro.color += cl_Increment * Time.deltaTime * Speed;
            }

            // Images[0] alone decides when fading ends, so Images needs at least one entry.
            if (Images[0].color.a >= 1.0f)
            {
                StartCoroutine(WaitTime(TimeToWaitForReverse));
            }

        }
        else
        {
            foreach (Image img in Images)
            {
                img.color -= cl_Increment * Time.deltaTime * Speed;
                
            }
            foreach (TextMeshProUGUI tmpro in TextFields)
            {
                tmpro.color -= cl_Increment * Time.deltaTime * Speed;
            }

            // Any state other than Transitioning lands here, including None.
            if (Images[0].color.a <= 0)
            {
                ImageState = States.None;
                displayMainMenu();
            }
        }
    }
    
    public enum States
    {
        Transitioning,
        Reverse,
        None,
    }

    void displayMainMenu()
    {
        craftsmansheep.SetActive(false);
        menu.SetActive(true);

    }
    public IEnumerator WaitTime(float TimeToWait)
    {
        yield return new WaitForSeconds(TimeToWait);
        ImageState = States.Reverse;
    }
}
