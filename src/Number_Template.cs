/*
 * Converts between plain numbers and short forms made of a mantissa and a shortHand suffix, using
 * a list of templates that each tie a suffix to a power of ten. A shortHand of "-" means no suffix
 * is written.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Sirenix.OdinInspector;
using System.Numerics;


public class NumberTemplate
{
    public int zeroNumber;
    public string shortHand;
}

[CreateAssetMenu]
public class TemplateList : SerializedScriptableObject
{
    public List<NumberTemplate> templates;

    public double ParseToNumber(string stringNumber)
    {
        // Splits on whitespace: a single token is just rounded to two decimals, while a second
        // token picks the template that scales it, so with a template of zeroNumber 3, "1.5" plus
        // its suffix gives 1500.
        string[] number = stringNumber.Split();
        double num = double.Parse(number[0], System.Globalization.CultureInfo.InvariantCulture);
        if (number.Length > 1)
        {
            var shortHand = number[1];
            NumberTemplate numberTemplate = templates.Find(x => x.shortHand == shortHand);
            if (!numberTemplate.shortHand.Equals("-"))
            {
                return Math.Round(num * Math.Pow(10, numberTemplate.zeroNumber), 2);
            }
            else
            {
                return Math.Round(num, 2);
            }
        }
        return Math.Round(num, 2);
    }

    public string ParseToString(double number)
    {
        number = Math.Round(number);
        int zeroCount = ZeroCount(number);
        // Steps the exponent down to a multiple of three: ZeroCount(45600) is 4, which gives
        // zeroTemplate 3 and a mantissa of 45.6.
        int so_du = zeroCount % 3;
        int zeroTemplate = zeroCount - so_du;
        NumberTemplate selectedNumberTemplate = templates.Find(x => x.zeroNumber <= zeroTemplate && x.zeroNumber + 3 > zeroTemplate);
        double temp = Math.Round(number / Math.Pow(10, zeroTemplate), 2);
        if (!selectedNumberTemplate.shortHand.Equals("-"))
        {
            return temp + string.Empty + selectedNumberTemplate.shortHand;
        }
        return temp + string.Empty ;
    }


    private int ZeroCount(double number)
    {
        if (number < 10)
        {
            return 0;
        }

        int count = 0;
        while (number >= 10)
        {
            number /= 10;
            count++;
        }

        return count;
    }
}
