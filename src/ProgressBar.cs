using System;
using System.Collections.Generic;
using UnityEngine;

public class ProgressBar : JabJect
{
    public ProgressBit Bit;
    public float Value = 0.5f;
    public int NumBars = 10;
    private List<ProgressBit> m_bars = new List<ProgressBit>();
    private float m_oldValue = -1;

    protected void Start()
    {
        for (int i = 0; i < NumBars; i++)
        {
            Vector3 pos = Vector3.zero;
            ProgressBit g = null;
            g = (Instantiate(Bit.gameObject) as GameObject).GetComponent<ProgressBit>();
            float f = i / (float)(NumBars - 1);
            float f1 = Value;
            g.FillValue = f1 / f;
            m_bars.Add(g);
            g.transform.parent = transform;
            g.transform.localPosition = pos;
            float n = JabMath.LinearInterpolate(-5, 5, i / (float)(NumBars - 1));
            g.transform.localPosition = new Vector3(n, g.transform.localPosition.y, g.transform.localPosition.z);
        }
    }

    protected void Update()
    {
        if (m_oldValue != Value)
        {
            m_oldValue = Value;
            for (int i = 0; i < m_bars.Count; i++)
            {
                float f = i / (float)(NumBars - 1);
                float f1 = Value;
                float f2 = Value * NumBars;
                if (i <= f2)
                {
                    if ((int)f2 == i)
                    {
                        m_bars[i].FillValue = f2 - (int)f2;
                    }
                    else
                    {
                        m_bars[i].FillValue = 1;
                    }
                }
                else
                {
                    int j = (int)(Value * m_bars.Count);
                    int k = i;
                    m_bars[i].FillValue = 0;
                }
            }
        }
    }
}
