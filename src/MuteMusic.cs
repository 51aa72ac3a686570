/*
 * Toggles all game audio from a button by setting the global listener volume and swapping the
 * button's sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class MuteMusic : MonoBehaviour
{
    public Button button;
    public Sprite Muted;
    public Sprite Unmuted;
    public AudioListener Music;
    /// <summary>
    /// Tracks the current state; its starting value comes from the inspector.
    /// </summary>
    public bool muted;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void MuteToggle()
    {
        if(muted == true)
        {
            print("Unmute");
            button.GetComponent<Image>().sprite = Unmuted;
            // Unmuting restores a fixed volume of 0.6, not any earlier level.
            AudioListener.volume = 0.6f;
            muted = false;
        }
        else
        {
            print("Muted");
            button.GetComponent<Image>().sprite = Muted;
            AudioListener.volume = 0;
            muted = true;
        }
        
    }

    public void testbutton()
    {
        print("test");
    }
}
