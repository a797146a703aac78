/*
 * Base for platform brightness services: subclasses read and set the raw value, and
 * SetBrightnessAnimated moves from the current value to the target in equal steps 10 ms apart,
 * clamped to 0..1.
 */
using System;
using System.Threading.Tasks;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Core.Services
{
    public abstract class BaseScreenBrightnessService : IScreenBrightnessService
    {
        public abstract float GetCurrentBrightness();
        public abstract void SetBrightness(float newBrightness);

        /// <summary>
        /// animationTime is in milliseconds and gives animationTime / 10 steps; e.g. 500 ms from
        /// 0.2 to 0.7 is 50 steps of 0.01, the first setting 0.21 and the last 0.7. With 0 the loop
        /// doesn't run.
        /// </summary>
        public async Task SetBrightnessAnimated(float newBrigthness, float animationTime)
        {
            var delay = TimeSpan.FromMilliseconds(10);
            var startBrightness = GetCurrentBrightness();
            var iterations = 100f * animationTime / 1000f;
            var valueSteps = (newBrigthness - startBrightness) / iterations;

            for (var i = 0; i < iterations; i++)
            {
                var value = (i + 1) * valueSteps + startBrightness;
                value = value < 0 ? 0 : value > 1 ? 1 : value;
                SetBrightness(value);

                await Task.Delay(delay);
            }
        }
    }
}
