/*
 * Counts down a round timer, returns to the main menu when it runs out, and shows the remaining
 * time as minutes, seconds and milliseconds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Timer : MonoBehaviour
{
    public Text timeText;
    /// <summary>
    /// Enemies add their gainTimer here when they die.
    /// </summary>
    public float timeValue = 90;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (timeValue > 0) {
            timeValue -= Time.deltaTime;
        }
        else if(timeValue <= 0)
        {
            SceneManager.LoadScene("MainMenu");
        } else {
            timeValue = 0;
        }

        DisplayTime(timeValue);
    }

    void DisplayTime(float timeToDisplay)
    {
        if (timeToDisplay < 0)
        {
            timeToDisplay = 0;
        }

        // For 75.25: minutes 1, seconds 15 and milliseconds 250, shown as 01:15:250.
        float minutes = Mathf.FloorToInt(timeToDisplay / 60);
        float seconds = Mathf.FloorToInt(timeToDisplay % 60);
        float milliseconds = (timeToDisplay % 1) * 1000;

        timeText.text = string.Format("{0:00}:{1:00}:{2:000}", minutes, seconds, milliseconds);
    }
}
