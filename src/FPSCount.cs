/*
 * Counts Update calls and FixedUpdate calls over roughly one second of frame time, then publishes
 * both counts to IResSceneManager and restarts counting.
 */
using UnityEngine;

public class FPSCount : MonoBehaviour {

    private const float INTERVAL = 1f;
    private float                   oldTime;
    public int frame = 0, loop = 0;

    void Update () {
        frame++;
        oldTime += Time.deltaTime;
        IResSceneManager.memory_free = 1;

        if (oldTime >= INTERVAL) {
            IResSceneManager.time = frame;                // FPS
            IResSceneManager.loop = loop;

            // Zeroing drops any overshoot past INTERVAL, so each window may run slightly longer
            // than one second.
            oldTime = 0;
            frame = 0;
            loop = 0;

        }

    }

    void FixedUpdate() {
        loop++;
    }
}
