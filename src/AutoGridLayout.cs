/*
 * Sizes grid cells so a fixed number of columns or rows fills the RectTransform, deriving the
 * other count from the child count and rewriting cellSize during each horizontal layout-input pass
 * after the base GridLayoutGroup step.
 */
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
        float columns = -1;
        float rows = -1;
        // m_IsColumn chooses which count is fixed; a fixed count of zero or less falls back to 1.
        if (m_IsColumn)
        {
            columns = m_Column;
            if (columns <= 0)
            {
                columns = 1;
            }
            // childCount / columns is float division, so CeilToInt rounds up: 7 children in 3 columns
            // gives 3 rows. Zero children still count one row.
            rows = Mathf.Max(1, Mathf.CeilToInt(this.transform.childCount / columns));
        }
        else
        {
            rows = m_Row;
            if (rows <= 0)
            {
                rows = 1;
            }
            // For example, 5 children in 2 rows gives 3 columns.
            columns = Mathf.Max(1, Mathf.CeilToInt(this.transform.childCount / rows));
        }
        // For example, a 300-high rect with 3 rows, spacing.y 10 and no padding leaves 280.
        float height = this.rectTransform.rect.height - ((rows - 1) * spacing.y + (padding.top + padding.bottom)) ;
        float width = this.rectTransform.rect.width - ((columns - 1) * spacing.x + (padding.right+ padding.left));

        // Continuing that example, each cell is 280 / 3 ≈ 93.3 high.
        this.cellSize = new Vector2(width / columns, height / rows);
    }


}
