/*
 * Marks groups of cells in m, indexed by line and column, for shrinking. It also scores challenge
 * points, runs SecondClear over three-cell runs and turns a cell into a special diamond. shrink
 * and the two super-star methods only OR flag bits into cells. In each group one cell gets
 * SHRINKCENTER, and the rest get SHRINKMENBER together with values returned by ShrinkCenterLine
 * and ShrinkCenterColumn. CountChallenge turns a scoring type into points and adds them to
 * markChallenge, recursing once for combo scores. MakeNewDiamond rewrites one cell's shape and
 * special flags and updates the counters that track special diamonds.
 */
using UnityEngine;

public partial class DiamondCore : MonoBehaviour
{
    /// <summary>
    /// Applies the shrink marks for one matched shape anchored at (lineCheck, columnCheck); shape
    /// picks which offsets from the anchor are members and which one is the center. Each case first
    /// gets the two center values from the center cell's own line and column, then ORs SHRINKMENBER
    /// plus both values into every member and ORs only SHRINKCENTER into the center. No bounds are
    /// checked, so the caller must pass an anchor whose offsets all fall inside m. Shape values
    /// with no case, such as 9 or 14 to 16, leave every cell unchanged.
    /// </summary>
    private void shrink(int shape, int lineCheck, int columnCheck)
    {
        // Every case assigns both values before it writes any member, so members never receive
        // these initial zeros from this method.
        long tinyLineCheckNum = 0;
        long tinyColumnCheckNum = 0;
        switch (shape)
        {
            // Five in a row along lineCheck, from columnCheck to columnCheck + 4, centered on the
            // middle cell; for example anchor (3, 1) makes columns 1, 2, 4 and 5 members and
            // column 3 the center.
            case 1:
                tinyLineCheckNum = ShrinkCenterLine(lineCheck);
                tinyColumnCheckNum = ShrinkCenterColumn(columnCheck + 2);
                m[lineCheck, columnCheck] = (m[lineCheck, columnCheck] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck + 1] = (m[lineCheck, columnCheck + 1] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck + 3] = (m[lineCheck, columnCheck + 3] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck + 4] = (m[lineCheck, columnCheck + 4] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                // The center gets SHRINKCENTER alone, without SHRINKMENBER or the center values.
                // Because bits are only ORed in, a cell already marked keeps its earlier bits.
                m[lineCheck, columnCheck + 2] = (m[lineCheck, columnCheck + 2] | SHRINKCENTER);

                break;
            // Four in a row along lineCheck, from columnCheck to columnCheck + 3; the center is
            // one of the two inner cells.
            case 2:
                // When column1 equals columnCheck + 1, that cell is the center. Any other value of
                // column1 puts the center at columnCheck + 2; for example, columnCheck 2 with
                // column1 3 centers column 3, while column1 9 centers column 4.
                if (columnCheck + 1 == column1)
                {
                    tinyLineCheckNum = ShrinkCenterLine(lineCheck);
                    tinyColumnCheckNum = ShrinkCenterColumn(columnCheck + 1);
                    m[lineCheck, columnCheck + 1] = (m[lineCheck, columnCheck + 1] | SHRINKCENTER);
                    m[lineCheck, columnCheck + 2] = (m[lineCheck, columnCheck + 2] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                }
                else
                {
                    tinyLineCheckNum = ShrinkCenterLine(lineCheck);
                    tinyColumnCheckNum = ShrinkCenterColumn(columnCheck + 2);
                    m[lineCheck, columnCheck + 2] = (m[lineCheck, columnCheck + 2] | SHRINKCENTER);
                    m[lineCheck, columnCheck + 1] = (m[lineCheck, columnCheck + 1] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                }

                // The two end cells are members in either branch and take whichever center values
                // that branch computed.
                m[lineCheck, columnCheck] = (m[lineCheck, columnCheck] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck + 3] = (m[lineCheck, columnCheck + 3] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                break;
            // Corner shape with the center at the anchor, two members to its right on lineCheck
            // and two below it at lineCheck + 1 and + 2.
            case 3:
                tinyLineCheckNum = ShrinkCenterLine(lineCheck);
                tinyColumnCheckNum = ShrinkCenterColumn(columnCheck);
                m[lineCheck, columnCheck + 1] = (m[lineCheck, columnCheck + 1] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck + 2] = (m[lineCheck, columnCheck + 2] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);

                m[lineCheck + 1, columnCheck] = (m[lineCheck + 1, columnCheck] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck + 2, columnCheck] = (m[lineCheck + 2, columnCheck] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck] = (m[lineCheck, columnCheck] | SHRINKCENTER);
                break;
            // Same corner as case 3, but the vertical arm goes up to lineCheck - 1 and - 2, so
            // lineCheck must be at least 2.
            case 4:
                tinyLineCheckNum = ShrinkCenterLine(lineCheck);
                tinyColumnCheckNum = ShrinkCenterColumn(columnCheck);
                m[lineCheck, columnCheck + 1] = (m[lineCheck, columnCheck + 1] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck + 2] = (m[lineCheck, columnCheck + 2] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);

                m[lineCheck - 1, columnCheck] = (m[lineCheck - 1, columnCheck] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck - 2, columnCheck] = (m[lineCheck - 2, columnCheck] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck] = (m[lineCheck, columnCheck] | SHRINKCENTER);
                break;
            // Three cells across lineCheck from columnCheck to columnCheck + 2 with the middle as
            // center, plus two members below that center.
            case 5:
                tinyLineCheckNum = ShrinkCenterLine(lineCheck);
                tinyColumnCheckNum = ShrinkCenterColumn(columnCheck + 1);
                m[lineCheck, columnCheck] = (m[lineCheck, columnCheck] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck + 2] = (m[lineCheck, columnCheck + 2] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);

                m[lineCheck + 1, columnCheck + 1] = (m[lineCheck + 1, columnCheck + 1] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck + 2, columnCheck + 1] = (m[lineCheck + 2, columnCheck + 1] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck + 1] = (m[lineCheck, columnCheck + 1] | SHRINKCENTER);
                break;
            // Mirror of case 5 with the arm above the center, so lineCheck must be at least 2.
            case 6:
                tinyLineCheckNum = ShrinkCenterLine(lineCheck);
                tinyColumnCheckNum = ShrinkCenterColumn(columnCheck + 1);
                m[lineCheck, columnCheck] = (m[lineCheck, columnCheck] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck + 2] = (m[lineCheck, columnCheck + 2] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);

                m[lineCheck - 1, columnCheck + 1] = (m[lineCheck - 1, columnCheck + 1] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck - 2, columnCheck + 1] = (m[lineCheck - 2, columnCheck + 1] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck + 1] = (m[lineCheck, columnCheck + 1] | SHRINKCENTER);
                break;
            // Two members to the left of a center at columnCheck + 2, with its vertical arm
            // running two lines down.
            case 7:
                tinyLineCheckNum = ShrinkCenterLine(lineCheck);
                tinyColumnCheckNum = ShrinkCenterColumn(columnCheck + 2);
                m[lineCheck, columnCheck] = (m[lineCheck, columnCheck] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck + 1] = (m[lineCheck, columnCheck + 1] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);

                m[lineCheck + 1, columnCheck + 2] = (m[lineCheck + 1, columnCheck + 2] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck + 2, columnCheck + 2] = (m[lineCheck + 2, columnCheck + 2] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck + 2] = (m[lineCheck, columnCheck + 2] | SHRINKCENTER);
                break;
            // Like case 7, with the arm running two lines up from the center.
            case 8:
                tinyLineCheckNum = ShrinkCenterLine(lineCheck);
                tinyColumnCheckNum = ShrinkCenterColumn(columnCheck + 2);
                m[lineCheck, columnCheck] = (m[lineCheck, columnCheck] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck + 1] = (m[lineCheck, columnCheck + 1] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);

                m[lineCheck - 1, columnCheck + 2] = (m[lineCheck - 1, columnCheck + 2] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck - 2, columnCheck + 2] = (m[lineCheck - 2, columnCheck + 2] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck + 2] = (m[lineCheck, columnCheck + 2] | SHRINKCENTER);
                break;
            // Vertical five in column columnCheck, from lineCheck to lineCheck + 4. The center is
            // lineCheck + 2, so the line value comes from there rather than from the anchor.
            case 10:
                tinyLineCheckNum = ShrinkCenterLine(lineCheck + 2);
                tinyColumnCheckNum = ShrinkCenterColumn(columnCheck);
                m[lineCheck, columnCheck] = (m[lineCheck, columnCheck] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck + 1, columnCheck] = (m[lineCheck + 1, columnCheck] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);

                m[lineCheck + 3, columnCheck] = (m[lineCheck + 3, columnCheck] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck + 4, columnCheck] |= (SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck + 2, columnCheck] = (m[lineCheck + 2, columnCheck] | SHRINKCENTER);
                break;
            // Vertical four in column columnCheck, from lineCheck to lineCheck + 3, with the
            // center chosen between the two inner cells.
            case 11:
                // line1 equal to lineCheck + 1 makes that cell the center; any other value puts it
                // at lineCheck + 2, the same rule case 2 applies with column1.
                if (lineCheck + 1 == line1)
                {
                    tinyLineCheckNum = ShrinkCenterLine(lineCheck + 1);
                    tinyColumnCheckNum = ShrinkCenterColumn(columnCheck);
                    m[lineCheck + 1, columnCheck] = (m[lineCheck + 1, columnCheck] | SHRINKCENTER);
                    m[lineCheck + 2, columnCheck] = (m[lineCheck + 2, columnCheck] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                }
                else
                {
                    tinyLineCheckNum = ShrinkCenterLine(lineCheck + 2);
                    tinyColumnCheckNum = ShrinkCenterColumn(columnCheck);
                    m[lineCheck + 2, columnCheck] = (m[lineCheck + 2, columnCheck] | SHRINKCENTER);
                    m[lineCheck + 1, columnCheck] = (m[lineCheck + 1, columnCheck] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                }

                m[lineCheck, columnCheck] = (m[lineCheck, columnCheck] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck + 3, columnCheck] = (m[lineCheck + 3, columnCheck] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                break;
            // Center at the anchor with one member above, one below and two to its right on
            // lineCheck.
            case 12:
                tinyLineCheckNum = ShrinkCenterLine(lineCheck);
                tinyColumnCheckNum = ShrinkCenterColumn(columnCheck);
                m[lineCheck - 1, columnCheck] = (m[lineCheck - 1, columnCheck] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck + 1] = (m[lineCheck, columnCheck + 1] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck + 2] = (m[lineCheck, columnCheck + 2] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck + 1, columnCheck] = (m[lineCheck + 1, columnCheck] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck] = (m[lineCheck, columnCheck] | SHRINKCENTER);
                break;
            // Center at columnCheck + 2 with two members to its left on lineCheck, one member
            // above it and one below it.
            case 13:
                tinyLineCheckNum = ShrinkCenterLine(lineCheck);
                tinyColumnCheckNum = ShrinkCenterColumn(columnCheck + 2);
                m[lineCheck, columnCheck] = (m[lineCheck, columnCheck] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck + 1] = (m[lineCheck, columnCheck + 1] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck - 1, columnCheck + 2] = (m[lineCheck - 1, columnCheck + 2] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck + 1, columnCheck + 2] = (m[lineCheck + 1, columnCheck + 2] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck + 2] = (m[lineCheck, columnCheck + 2] | SHRINKCENTER);
                break;
            // Center at columnCheck + 2. The members are columnCheck, columnCheck + 3 and
            // columnCheck + 4 on lineCheck plus the two cells above the center, so the anchor
            // needs lineCheck of at least 2.
            case 17:
                tinyLineCheckNum = ShrinkCenterLine(lineCheck);
                tinyColumnCheckNum = ShrinkCenterColumn(columnCheck + 2);
                m[lineCheck, columnCheck] = (m[lineCheck, columnCheck] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck + 3] = (m[lineCheck, columnCheck + 3] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck + 4] = (m[lineCheck, columnCheck + 4] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck - 1, columnCheck + 2] = (m[lineCheck - 1, columnCheck + 2] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck - 2, columnCheck + 2] = (m[lineCheck - 2, columnCheck + 2] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck + 2] = (m[lineCheck, columnCheck + 2] | SHRINKCENTER);
                break;
            // Center at columnCheck + 2. The members are columnCheck, columnCheck + 1 and
            // columnCheck + 4 on lineCheck plus the two cells below the center.
            case 18:
                tinyLineCheckNum = ShrinkCenterLine(lineCheck);
                tinyColumnCheckNum = ShrinkCenterColumn(columnCheck + 2);
                m[lineCheck, columnCheck] = (m[lineCheck, columnCheck] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck + 1] = (m[lineCheck, columnCheck + 1] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck + 1, columnCheck + 2] = (m[lineCheck + 1, columnCheck + 2] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck + 2, columnCheck + 2] = (m[lineCheck + 2, columnCheck + 2] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck + 4] = (m[lineCheck, columnCheck + 4] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck + 2] = (m[lineCheck, columnCheck + 2] | SHRINKCENTER);
                // Among the shapes, only this case also increments makeSuperEnergyNum.
                makeSuperEnergyNum++;
                break;
            // Center at columnCheck + 2 with members two columns to its left, one and two lines
            // below it, and two lines above it.
            case 19:
                tinyLineCheckNum = ShrinkCenterLine(lineCheck);
                tinyColumnCheckNum = ShrinkCenterColumn(columnCheck + 2);
                m[lineCheck - 2, columnCheck + 2] = (m[lineCheck - 2, columnCheck + 2] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck] = (m[lineCheck, columnCheck] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck + 1] = (m[lineCheck, columnCheck + 1] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck + 2, columnCheck + 2] = (m[lineCheck + 2, columnCheck + 2] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck + 1, columnCheck + 2] = (m[lineCheck + 1, columnCheck + 2] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck + 2] = (m[lineCheck, columnCheck + 2] | SHRINKCENTER);
                break;
            // Center at the anchor with members one and two columns to its right, one and two
            // lines above it, and two lines below it.
            case 20:
                tinyLineCheckNum = ShrinkCenterLine(lineCheck);
                tinyColumnCheckNum = ShrinkCenterColumn(columnCheck);
                m[lineCheck + 2, columnCheck] = (m[lineCheck + 2, columnCheck] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck + 2] = (m[lineCheck, columnCheck + 2] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck + 1] = (m[lineCheck, columnCheck + 1] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck - 2, columnCheck] = (m[lineCheck - 2, columnCheck] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck - 1, columnCheck] = (m[lineCheck - 1, columnCheck] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck] = m[lineCheck, columnCheck] | SHRINKCENTER;
                break;
            // Center at columnCheck + 1, with members at columnCheck, columnCheck + 2 and
            // columnCheck + 3 on lineCheck and one member two lines below the center.
            case 21:
                tinyLineCheckNum = ShrinkCenterLine(lineCheck);
                tinyColumnCheckNum = ShrinkCenterColumn(columnCheck + 1);
                m[lineCheck + 2, columnCheck + 1] = (m[lineCheck + 2, columnCheck + 1] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck] = (m[lineCheck, columnCheck] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck + 2] = (m[lineCheck, columnCheck + 2] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck + 3] = (m[lineCheck, columnCheck + 3] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck + 1] = (m[lineCheck, columnCheck + 1] | SHRINKCENTER);
                break;
            // As in case 21, but the off-line member sits two lines above the center.
            case 22:
                tinyLineCheckNum = ShrinkCenterLine(lineCheck);
                tinyColumnCheckNum = ShrinkCenterColumn(columnCheck + 1);
                m[lineCheck - 2, columnCheck + 1] = (m[lineCheck - 2, columnCheck + 1] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck] = (m[lineCheck, columnCheck] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck + 2] = (m[lineCheck, columnCheck + 2] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck + 3] = (m[lineCheck, columnCheck + 3] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck + 1] = (m[lineCheck, columnCheck + 1] | SHRINKCENTER);
                break;
            // Center at columnCheck + 2, with members at columnCheck, columnCheck + 1 and
            // columnCheck + 3 and one member two lines below the center.
            case 23:
                tinyLineCheckNum = ShrinkCenterLine(lineCheck);
                tinyColumnCheckNum = ShrinkCenterColumn(columnCheck + 2);
                m[lineCheck + 2, columnCheck + 2] = (m[lineCheck + 2, columnCheck + 2] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck] = (m[lineCheck, columnCheck] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck + 1] = (m[lineCheck, columnCheck + 1] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck + 3] = (m[lineCheck, columnCheck + 3] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck + 2] = (m[lineCheck, columnCheck + 2] | SHRINKCENTER);
                break;
            // As in case 23, with the off-line member two lines above the center.
            case 24:
                tinyLineCheckNum = ShrinkCenterLine(lineCheck);
                tinyColumnCheckNum = ShrinkCenterColumn(columnCheck + 2);
                m[lineCheck - 2, columnCheck + 2] = (m[lineCheck - 2, columnCheck + 2] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck] = (m[lineCheck, columnCheck] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck + 1] = (m[lineCheck, columnCheck + 1] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck + 3] = (m[lineCheck, columnCheck + 3] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck + 2] = (m[lineCheck, columnCheck + 2] | SHRINKCENTER);
                break;
            // Center at the anchor with one member two columns to its right, one line above it,
            // and one and two lines below it.
            case 25:
                tinyLineCheckNum = ShrinkCenterLine(lineCheck);
                tinyColumnCheckNum = ShrinkCenterColumn(columnCheck);
                m[lineCheck, columnCheck + 2] = (m[lineCheck, columnCheck + 2] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck - 1, columnCheck] = (m[lineCheck - 1, columnCheck] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck + 1, columnCheck] = (m[lineCheck + 1, columnCheck] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck + 2, columnCheck] = (m[lineCheck + 2, columnCheck] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck] = (m[lineCheck, columnCheck] | SHRINKCENTER);
                break;
            // As in case 25, but the second vertical member is two lines above instead of two
            // below.
            case 26:
                tinyLineCheckNum = ShrinkCenterLine(lineCheck);
                tinyColumnCheckNum = ShrinkCenterColumn(columnCheck);
                m[lineCheck, columnCheck + 2] = (m[lineCheck, columnCheck + 2] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck - 1, columnCheck] = (m[lineCheck - 1, columnCheck] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck + 1, columnCheck] = (m[lineCheck + 1, columnCheck] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck - 2, columnCheck] = (m[lineCheck - 2, columnCheck] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck] = (m[lineCheck, columnCheck] | SHRINKCENTER);
                break;
            // Center at columnCheck + 2 with a member at columnCheck, one line above, and one and
            // two lines below.
            case 27:
                tinyLineCheckNum = ShrinkCenterLine(lineCheck);
                tinyColumnCheckNum = ShrinkCenterColumn(columnCheck + 2);
                m[lineCheck, columnCheck] = (m[lineCheck, columnCheck] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck - 1, columnCheck + 2] = (m[lineCheck - 1, columnCheck + 2] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck + 1, columnCheck + 2] = (m[lineCheck + 1, columnCheck + 2] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck + 2, columnCheck + 2] = (m[lineCheck + 2, columnCheck + 2] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck + 2] = (m[lineCheck, columnCheck + 2] | SHRINKCENTER);
                break;
            // As in case 27, but with two members above the center and one below.
            case 28:
                tinyLineCheckNum = ShrinkCenterLine(lineCheck);
                tinyColumnCheckNum = ShrinkCenterColumn(columnCheck + 2);
                m[lineCheck, columnCheck] = (m[lineCheck, columnCheck] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck - 2, columnCheck + 2] = (m[lineCheck - 2, columnCheck + 2] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck - 1, columnCheck + 2] = (m[lineCheck - 1, columnCheck + 2] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck + 1, columnCheck + 2] = (m[lineCheck + 1, columnCheck + 2] | SHRINKMENBER | tinyLineCheckNum | tinyColumnCheckNum);
                m[lineCheck, columnCheck + 2] = (m[lineCheck, columnCheck + 2] | SHRINKCENTER);
                break;
        }

    }

    /// <summary>
    /// Marks a run of num cells on line, starting at column, with the cell at column + num / 2 as
    /// center. For example, num 5 at column 2 visits columns 2 to 6 and centers column 4. num 4
    /// also centers column 4, because integer division gives 4 / 2 = 2.
    /// </summary>
    private void SuperLineStarShrink(int num, int line, int column)
    {

        // The loop stops at COLUMNNUM so that i stays inside the row. If column + num / 2 is
        // COLUMNNUM or more, the loop ends before reaching the center and no cell gets
        // SHRINKCENTER; a num of zero or less visits nothing.
        for (int i = column; (i < column + num && i < COLUMNNUM); ++i)
        {
            if (i == column + num / 2)
            {
                // The center gets WITHSUPERSTAR as well as SHRINKCENTER; ORing the cell into
                // itself adds nothing beyond those two flags.
                m[line, i] |= (m[line, i] | WITHSUPERSTAR | SHRINKCENTER);
            }
            else
            {
                // Each member takes values from its own line and column i, unlike shrink, where
                // every member gets the values of the group's center.
                long tinyLineNum = ShrinkCenterLine(line);
                long tinyColumnNum = ShrinkCenterColumn(i);
                m[line, i] |= (SHRINKMENBER | tinyLineNum | tinyColumnNum);
            }
        }

    }
    /// <summary>
    /// Vertical form of SuperLineStarShrink: it walks num cells down column from line, stops at
    /// LINENUM, and gives the cell at line + num / 2 SHRINKCENTER and WITHSUPERSTAR.
    /// </summary>
    private void SuperColumnStarShrink(int num, int line, int column)
    {

        for (int i = line; (i < line + num && i < LINENUM); ++i)
        {
            if (i == line + num / 2)
            {
                m[i, column] = (m[i, column] | WITHSUPERSTAR | SHRINKCENTER);
            }
            else
            {
                // As in the line version, each member's values come from its own line i and the
                // fixed column.
                long tinyLineNum = ShrinkCenterLine(i);
                long tinyColumnNum = ShrinkCenterColumn(column);
                m[i, column] |= (SHRINKMENBER | tinyLineNum | tinyColumnNum);
            }
        }

    }

    /// <summary>
    /// Returns the points for a scoring type and also adds them to markChallenge, so every call
    /// changes the running total. Unknown types return 0 and add nothing. Types 1 to 14 give fixed
    /// amounts, 15 to 18 scale with diamondNum, 19 adds a combo bonus on top of another type, and
    /// 20 depends on finishDepth. Only type 19 reads baseMarkNum.
    /// </summary>
    private int CountChallenge(int type, int diamondNum, int baseMarkNum)//这是服务于客户端的值
    {
        int markNum = 0;
        switch (type)
        {
            case 1:
                markNum = 100;
                markChallenge += markNum;
                break;
            case 2:
                markNum = 200;
                markChallenge += markNum;
                break;
            case 3:
                markNum = 300;
                markChallenge += markNum;
                break;
            case 4:
                markNum = 1000;
                markChallenge += markNum;
                break;
            case 5:
                markNum = 1000;
                markChallenge += markNum;
                break;
            case 6:
                markNum = 1500;
                markChallenge += markNum;
                break;
            case 7:
                markNum = 2000;
                markChallenge += markNum;
                break;
            case 8:
                markNum = 3000;
                markChallenge += markNum;
                break;
            case 9:
                markNum = 4000;
                markChallenge += markNum;
                break;
            case 10:
                markNum = 6000;
                markChallenge += markNum;
                break;
            case 11:
                markNum = 100;
                markChallenge += markNum;
                break;
            case 12:
                markNum = 150;
                markChallenge += markNum;
                break;
            case 13:
                markNum = 200;
                markChallenge += markNum;
                break;
            case 14:
                markNum = 500;
                markChallenge += markNum;
                break;
            case 15:
                // Per-diamond amounts; for example, 6 diamonds give 300 here and 600 under type
                // 18.
                markNum = 50 * diamondNum;
                markChallenge += markNum;
                break;
            case 16:
                markNum = 50 * diamondNum;
                markChallenge += markNum;
                break;
            case 17:
                markNum = 80 * diamondNum;
                markChallenge += markNum;
                break;
            case 18:
                markNum = 100 * diamondNum;
                markChallenge += markNum;
                break;
            case 19:
                // The recursive call scores baseMarkNum with diamondNum 0, so a base of 15 to 18
                // is worth 0; that call has already added its own points to markChallenge.
                int baseMark = CountChallenge(baseMarkNum, 0, 0);
                // The bonus is 50 times the sum 1 + 2 + ... + (currentComboHits - 1). The product
                // is formed before halving, and n * (n - 1) is always even, so nothing is lost to
                // rounding. With base type 1 and 3 hits: 100 + 50 * 6 / 2 = 250.
                markNum = baseMark + (50 * (currentComboHits * (currentComboHits - 1)) / 2);
                // Only the bonus is added here, because the recursion already added the base; the
                // total therefore grows by markNum once, for example 100 and then 150 for the 250
                // above.
                markChallenge += markNum - baseMark;
                break;
            case 20:
                // With finishDepth 30 this gives 250 + 10 * 30 / 2 = 400, and at 20 it is exactly
                // 250. Depths from 1 to 19 make the first factor negative and fall below 250, down
                // to 200 at depth 10.
                markNum = 250 + ((finishDepth - 20) * finishDepth) / 2;
                markChallenge += markNum;
                break;
        }
        return markNum;
    }

    /// <summary>
    /// Runs SecondClear on the three horizontally adjacent cells (i, j) to (i, j + 2) and returns
    /// true if any of those calls returned true.
    /// </summary>
    private bool LineCheckAndClearSecondClear(int i, int j)//行的判定与清除
    {
        bool clearSecond = false;
        // Separate ifs, rather than a short-circuit chain, make all three calls run even after an
        // earlier one returns true, so every cell is processed.
        if (SecondClear(i, j))
        {
            clearSecond = true;
        }
        if (SecondClear(i, j + 1))
        {
            clearSecond = true;
        }
        if (SecondClear(i, j + 2))
        {
            clearSecond = true;
        }
        return clearSecond;
    }
    /// <summary>
    /// Vertical form: the same three calls on (i, j) to (i + 2, j). All three always run, and the
    /// result is true if any of them returned true.
    /// </summary>
    private bool ColumnCheckAndClearSecondClear(int i, int j)//列的判定与清除
    {
        bool clearSecond = false;
        if (SecondClear(i, j))
        {
            clearSecond = true;
        }
        if (SecondClear(i + 1, j))
        {
            clearSecond = true;
        }
        if (SecondClear(i + 2, j))
        {
            clearSecond = true;
        }
        return clearSecond;
    }

    /// <summary>
    /// Turns the cell at (line, column) into a special diamond chosen by mode. Modes 1 and 2 keep
    /// the given type and add WITHFIRE or WITHTHUNDER, while mode 3 writes WITHSUPERENERGY | 7.
    /// Each mode then calls SpecialDiamondClearSoil with v and the cell and raises its own
    /// counters. A mode outside 1 to 3 changes only the6thDiamondNum.
    /// </summary>
    private void MakeNewDiamond(int mode, long type, int v, int line, int column)
    {
        //2014.8.23添加：更改泡泡的信息
        if ((m[line, column] & 0xff) == the6ThDiamond)
        {
            // The low eight bits are tested before the cell is rewritten, so the counter drops
            // whenever a cell holding the6ThDiamond is replaced, whatever mode follows.
            the6thDiamondNum--;
        }
        switch (mode)
        {
            case 1:
                // & binds tighter than |, so CLEARSHAPE and CLEARWITHFIRE first mask the old
                // value, and then type and WITHFIRE are ORed into what remains.
                m[line, column] = m[line, column] & CLEARSHAPE & CLEARWITHFIRE | type | WITHFIRE;
                SpecialDiamondClearSoil(v, line, column);
                ++makeFireNum;
                break;
            case 2:
                m[line, column] = m[line, column] & CLEARSHAPE & CLEARWITHTHUNDER | type | WITHTHUNDER;
                SpecialDiamondClearSoil(v, line, column);
                ++makeThunderNum;
                break;
            case 3:
                // This mode writes the fixed 7 together with WITHSUPERENERGY, so the type argument
                // has no effect here.
                m[line, column] = m[line, column] & CLEARSHAPE & CLEARWITHSUPERENERGY | (WITHSUPERENERGY | 7);
                SpecialDiamondClearSoil(v, line, column);
                ++showSuperEnergyDiamondNum;
                // This mode raises both counters, and shrink's case 18 also raises
                // makeSuperEnergyNum.
                ++makeSuperEnergyNum;
                break;
        }
    }
}
