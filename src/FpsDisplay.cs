using UnityEngine;

/// <summary>
/// Fps表示
/// PCのみ
/// </summary>
public class FpsDisplay : MonoBehaviour
{
    int frameCount;
    float prevTime;
    float fps;

    // Start is called before the first frame update
    void Start()
    {
        frameCount = 0;
        prevTime = Time.realtimeSinceStartup;
    }

    // Update is called once per frame
    void Update()
    {
        ++frameCount;
        float time = Time.realtimeSinceStartup - prevTime;

        // Averages over windows of at least 0.5 s real time, e.g. 30 frames in 0.5 s logs 60.
        if (time >= 0.5f)
        {
            fps = frameCount / time;
            Debug.Log(fps);

            frameCount = 0;
            prevTime = Time.realtimeSinceStartup;
        }
    }

    private void OnGUI()
    {
    }
}
