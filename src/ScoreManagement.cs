using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ScoreManagement : MonoBehaviour
{
    public Text ScoreText;
    public int Score;

    /// <summary>
    /// Awake runs before any enemy Update, so the shared reference is set before kills happen.
    /// </summary>
    void Awake()
    {
        Ennemy.scoreScript = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        ScoreText.text = Score.ToString();
    }
}
