/*
 * Splits a fire action into bursts. Up to shotsPerBurst calls run the action; the next call starts
 * a pause of waitBetweenBursts seconds as a coroutine on the AI component, and calls during the
 * pause do nothing. Initialize must run before the first pause, since the coroutine is started on
 * the context's component.
 */
using System.Collections;
using UnityEngine;

namespace PeldaNor
{
    public class FireTimesBehavior
    {
        private readonly int shotsPerBurst;
        private readonly float waitBetweenBursts;
    
        private AiContext context;

        private int burstShoot;
        private bool burstStop;

        public FireTimesBehavior(int shotsPerBurst, float waitBetweenBursts)
        {
            this.shotsPerBurst = shotsPerBurst;
            this.waitBetweenBursts = waitBetweenBursts;

            burstShoot = 0;
            burstStop = false;
        }

        public void Initialize(AiContext context)
        {
            this.context = context;
        }

        public void Fire(System.Action fireAction)
        {
            // Example with 2 per burst: calls 1 and 2 fire, call 3 fires nothing and starts the
            // pause, and later calls are ignored until the pause resets the count.
            if (burstShoot < shotsPerBurst)
            {
                fireAction();
                burstShoot++; 
            }
            else if (!burstStop)
            {
                burstStop = true;
                WaitTime(waitBetweenBursts, () =>
                {
                    burstShoot = 0;
                    burstStop = false;
                });
            }
        }
    
        protected void WaitTime(float time, System.Action action)
        {
            context.aiComponent.StartCoroutine(WaitTimeCoroutine(time, action));
        }
    
        private IEnumerator WaitTimeCoroutine(float time, System.Action action)
        {
            yield return new WaitForSeconds(time);
            action();
        }
    }
}
