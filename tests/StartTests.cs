/*
 * Opens the main window on a database with two groups, three items and two placed items, and
 * checks the group grid, the first group's item grid and the window title.
 */
using PrineVik;
using Wisdor.Windows.Controls.ItemView;
using Xunit;

namespace HotKeyEditor.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowShowsGroupsBelowAndFirstGroupsPlacedPlusAbove()
        {
            Ui.Run(() =>
            {
                Ui.NewDatabase(Ui.TWO_GROUPS, Ui.THREE_PLUS, Ui.TWO_PLACED);
                using (HotKeyMain main = new HotKeyMain())
                {
                    ItemContainerView groups = Ui.Field<ItemContainerView>(main, "GroupHotkeyView");
                    ItemContainerView plus = Ui.Field<ItemContainerView>(main, "PluHotkeyView");
                    // The group grid has 30 cells whatever the number of groups; the two seeded
                    // groups fill the first two.
                    Assert.Equal(30, groups.Controls.Count);
                    Assert.Equal("Drinks", groups[0].Description);
                    Assert.Equal("2", groups[1].Code);
                    Assert.Equal("101", plus[0].Code);
                    // The two placed items stand in cells 1 and 3 of the first group, so the
                    // middle cell has no code.
                    Assert.Null(plus[1].Code);
                    Assert.Equal("Tea", plus[2].Description);
                    Assert.Equal("热键编辑器", main.Text);
                }
            });
        }
    }
}
