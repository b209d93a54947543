/*
 * Produces a vertical offset that callers read through Offset while DoBobCycle runs as a
 * coroutine. The offset ramps linearly from zero to BobAmount over BobDuration seconds, then back
 * to zero.
 */
using System.Collections;
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    [System.Serializable]
    public class bl_LerpControlledBob
    {
        public float BobDuration;
        public float BobAmount;

        private float m_Offset = 0f;

        // provides the offset that can be used
        public float Offset()
        {
            return m_Offset;
        }

        
        public IEnumerator DoBobCycle()
        {
            // make the camera move down slightly
            float t = 0f;
            while (t < BobDuration )
            {
                m_Offset = Mathf.Lerp(0f, BobAmount, t/BobDuration);
                t += Time.deltaTime;
                // Elapsed time is counted with Time.deltaTime, but each step waits for the next
                // fixed update.
                yield return new WaitForFixedUpdate();
            }

            // make it move back to neutral
            t = 0f;
            while (t < BobDuration)
            {
                m_Offset = Mathf.Lerp(BobAmount, 0f, t / BobDuration);
                t += Time.deltaTime;
                yield return new WaitForFixedUpdate();
            }
            // The loop exits once t reaches BobDuration, so the last lerp never lands exactly on
            // zero; this reset ensures it does.
            m_Offset = 0f;
        }
    }
}
