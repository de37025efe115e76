/*
 * Picks the CanvasScaler match mode once at start by comparing the screen's aspect ratio to a 750
 * by 1334 design. The two ratio helpers reduce a width and height to lowest terms for logging, and
 * Start does not call them.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 自动缩放
/// </summary>
public class AutoUI : MonoBehaviour
{
    void Start()
    {
        //适配屏幕
        float actWidth = 750;
        float actHeight = 1334;
        float offOn = 0;
        float width = 0;
        float height = 0;

        width = Screen.width;
        height = Screen.height;
        Debug.Log(width + "   " + height);
        // The design ratio is about 0.562. A 1080x2340 screen gives 0.462, which is narrower, so
        // offOn becomes nonzero and the scaler matches width. A 1080x1920 screen gives 0.5625, so
        // it matches height.
        float defa = actWidth / actHeight;
        float screenVal = width / height;
        if (screenVal < defa)
        {
            //宽变长
            offOn = defa / screenVal;
        }
        else
        {
            offOn = 0f;
        }
        CanvasScaler cas = transform.GetComponent<CanvasScaler>();
        if (offOn == 0)
        {
            cas.matchWidthOrHeight = 1f;
        }
        else
        {
            cas.matchWidthOrHeight = 0f;
        }
    }

    //辗转相除法得到最大公约数，前三行对两个数进行初始判断，便于确定大小顺序
    public float GreatestCommonDivisor(float num1, float num2)
    {
        if (num1 < num2)
        {
            float temp = num1;
            num1 = num2;
            num2 = temp;
        }
        float a = num1;
        float b = num2;
        float c = 0;

        // Euclid's remainder loop. For 18 and 12 the remainders go 6 then 0, so it returns 6.
        while (b != 0)
        {
            c = a % b;

            a = b;
            b = c;

        }
        return a;
    }

    public void LogSimplestRatio(float a, float b)
    {
        // Dividing by the divisor leaves a pair whose divisor is 1, so the recursive call logs it.
        // For 750 and 1334 the divisor is 2 and the log reads 375:667.
        var divisor = GreatestCommonDivisor(a, b);
        if (divisor > 1)
        {
            a /= divisor;
            b /= divisor;
            LogSimplestRatio(a, b);
        }
        else
        {
            //最简比例
            Debug.Log(a + ":" + b);
        }
    }
}
