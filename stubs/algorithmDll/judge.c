/* Stand-in for the native first-arrival picker algorithmDll.dll, which cannot be had.
 * judge() picks, from one waveform, the first arrival (TTime) and the first peak after it
 * (ATime), both as absolute times: delay + sample index * interval.
 *  - the first arrival is the start of the first swing that reaches a tenth of the largest
 *    absolute sample: from the first sample at or above that level, back over the samples of the
 *    same sign that grow towards it;
 *  - the first peak is the largest sample of that swing, searched for at most half a period of
 *    freq (Hz) past the crossing, with interval in microseconds.
 * Returns 0, or -1 (both times set to delay) when the waveform holds no signal. */
#include <math.h>

int judge(const float *src, int len, float interval, float delay, float freq, float *ATime, float *TTime)
{
    float peak = 0;
    int i, on = 0, t, a, half;

    for (i = 0; i < len; i++)
        if (fabsf(src[i]) > peak)
            peak = fabsf(src[i]);
    if (len <= 0 || peak <= 0 || interval <= 0) {
        *ATime = delay;
        *TTime = delay;
        return -1;
    }
    while (fabsf(src[on]) < peak * 0.1f)
        on++;
    t = on;
    while (t > 0 && src[t - 1] * src[on] > 0 && fabsf(src[t - 1]) < fabsf(src[t]))
        t--;
    half = freq > 0 ? (int)(0.5f / (freq * interval * 1e-6f) + 0.5f) : len;
    a = on;
    for (i = on + 1; i < len && i <= on + half && src[i] * src[on] > 0; i++)
        if (fabsf(src[i]) > fabsf(src[a]))
            a = i;
    *TTime = delay + t * interval;
    *ATime = delay + a * interval;
    return 0;
}
