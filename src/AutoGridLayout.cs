using UnityEngine;
using UnityEngine.UI;
public partial class AutoGridLayout : GridLayoutGroup
{
    public bool m_IsColumn = true;
    public int m_Column = 1;
    public int m_Row = 1;

    public override void CalculateLayoutInputHorizontal()
    {
        base.CalculateLayoutInputHorizontal();
        //调整尺寸
        float w = -1;
        float h = -1;
        if (m_IsColumn)
        {
            w = m_Column;
            if (w <= 0)
            {
                w = 1;
            }
            // childCount / w is float division, so CeilToInt rounds up: 7 children in 3 columns
            // gives 3 rows. Zero children still count one row.
            h = Mathf.Max(1, Mathf.CeilToInt(this.transform.childCount / w));
        }
        else
        {
            h = m_Row;
            if (h <= 0)
            {
                h = 1;
            }
            w = Mathf.Max(1, Mathf.CeilToInt(this.transform.childCount / h));
        }
        // Space left for cells after gaps and padding; 3 rows with spacing 10 leave two gaps, 20
        // units.
        float H = this.rectTransform.rect.height - ((h - 1) * spacing.y + (padding.top + padding.bottom)) ;
        float W = this.rectTransform.rect.width - ((w - 1) * spacing.x + (padding.right+ padding.left));

        Vector2 size = new Vector2(W / w, H / h);
        this.cellSize = size;
    }


}
