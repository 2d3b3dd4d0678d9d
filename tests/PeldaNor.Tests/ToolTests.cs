/*
 * Tests two scene tools. The first checks that AutoGridLayout divides its rectangle, minus
 * spacing, into equal cells for its children, by a fixed column count and then by a fixed row
 * count. The second loads the progression editor in a scene added at runtime, edits and saves the
 * values, goes to the hangar, then checks that the saved progression holds them.
 */
using PeldaNor;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace PeldaNor.Tests
{
    /// <summary>
    /// The tools of the test scenes: the grid that sizes its cells to its children and the progression editor.
    /// </summary>
    public class ToolTests : GameTest
    {
        [Fact]
        public void AutoGridLayoutSplitsItsRectangleIntoACellForEachChildByColumnsOrRows()
        {
            var grid = new GameObject("grid").AddComponent<AutoGridLayout>();
            grid.rectTransform.sizeDelta = new Vector2(320, 230);
            grid.spacing = new Vector2(10, 10);
            grid.m_Column = 3;
            // The cells need no components of their own; the layout only counts the children.
            for (int i = 0; i < 7; i++) new GameObject("cell").transform.SetParent(grid.transform, false);

            Engine.Frame(Step);
            // 7 children in 3 columns take 3 rows; two gaps of 10 each way.
            Assert.Equal(100f, grid.cellSize.x, 3);
            Assert.Equal(70f, grid.cellSize.y, 3);

            grid.m_IsColumn = false;
            grid.m_Row = 2;
            Engine.Frame(Step);
            // 7 children in 2 rows take 4 columns.
            Assert.Equal(72.5f, grid.cellSize.x, 3);
            Assert.Equal(110f, grid.cellSize.y, 3);
        }

        [Fact]
        public void ProgressionEditorSavesTheEditedProgressionAndOpensTheHangar()
        {
            StartPlayer();
            Engine.AddScene(99, "Editor", () => new GameObject("ProgressionEditor").AddComponent<ProgressionEditor>());
            SceneManager.LoadScene(99);
            Wait(0.1f);
            // The editor shows the starting player's credits.
            Assert.Equal("0", Find<InputField>("currentCreditsValue").text);

            Find<InputField>("currentCreditsValue").text = "5000";
            Find<InputField>("currentShipValue").text = "2";
            Find<InputField>("lastMissionUnlockedValue").text = "3";
            // The update must come before leaving, or the edits are not saved.
            Click("updateButton");
            Click("playerHomeButton");
            Wait(1f);
            Assert.Equal("PlayerHome", Scene());
            // Equipped upgrade 2 shows in the hangar as the wyrm ship.
            Assert.Contains(Object.FindObjectsOfType<Ship>(), ship => ship.name == "wyrm(Clone)");

            StartPlayer();
            PlayerProgression progression = Context.PlayerService.Session().GetPlayerProgression();
            Assert.Equal(5000, progression.Currency.GetCurrentCredits());
            Assert.Equal(2, progression.ShipUpgrade.GetEquippedUpgrade());
            Assert.Equal(3, progression.Combat.LastMissionUnlocked);
            // Saving also marks the tutorial done, though the test never edits that field.
            Assert.True(progression.Combat.TutorialCompleted);
            Assert.Empty(Engine.Exceptions);
        }
    }
}
