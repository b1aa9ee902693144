/*
 * Tests for a UI framework cover four areas: popup windows bound to a model, closing every window
 * at once, a virtual table that shows one cell per visible row, and scene loading through
 * UIManager with a strategy factory supplied by a handler. The nested fixture classes are minimal
 * subclasses that only record what the framework hands them, such as arguments, change counts,
 * shown text and the started controller. Each test drives time itself with EngineLoop.Run or Step,
 * because closing windows and swapping scenes are checked only after frames advance.
 */
using System.Linq;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Components.Table;
using SyroLio.Core;
using SyroLio.UI;
using UnityEngine;
using Xunit;

namespace FootbalTycoon.Tests
{
    public sealed class UiFrameworkTests
    {
        public UiFrameworkTests()
        {
            // xUnit builds a new instance for every test, so this reset runs before each one.
            EngineLoop.Reset();
        }

        private sealed class WindowModel : Observable
        {
        }

        private sealed class Window : PopUpWindowControllerWithModel<WindowModel>
        {
            /// <summary>
            /// Holds the arguments given to OnPopUpStart; test 117 compares them.
            /// </summary>
            public object[] Args;
            /// <summary>
            /// Counts model-change callbacks, so a test can check that one SetChanged call adds
            /// exactly one.
            /// </summary>
            public int Changes;

            protected override void OnPopUpStart(object[] args)
            {
                // The base implementation runs before the arguments are recorded.
                base.OnPopUpStart(args);
                Args = args;
            }

            protected override void OnPopUpWindowModelChanged(WindowModel model)
            {
                Changes++;
            }
        }

        private sealed class RowCellModel : TableCellModel
        {
            public string Text;

            protected override void OnModelDataWasLoaded(params object[] data)
            {
                // The cast assumes the first data item is a RowCellModel; the test's list holds
                // only those, and anything else would throw InvalidCastException.
                Text = ((RowCellModel) data[0]).Text;
            }
        }

        private sealed class RowCellController : TableCellController<RowCellModel>
        {
            public string Shown;

            protected override void OnCellModelChanged(RowCellModel cellModel)
            {
                Shown = cellModel.Text;
            }

            protected override void OnApplyEmptyCellModel()
            {
                // A cell with no row shows null instead of keeping earlier text.
                Shown = null;
            }
        }

        private sealed class RowCompositeCell : CompositeCell
        {
        }

        private sealed class FirstScene : UISceneController
        {
        }

        private sealed class SecondScene : UISceneController
        {
        }

        private sealed class SceneStrategy : UIControllerStrategy
        {
            public UIController StartedWith;

            protected override void OnStart()
            {
                // Records the controller present at start, so the test can compare it with the
                // scene that is current afterwards.
                StartedWith = Controller;
            }
        }

        private sealed class StrategyFactory : UIControllerStrategyFactory
        {
            public SceneStrategy Last;

            public UIControllerStrategy CreateStrategy(UIController controller)
            {
                // Each call overwrites Last, so only the most recently created strategy is
                // checked.
                return Last = new SceneStrategy();
            }
        }

        private sealed class Handler : MonoBehaviour, UIManagerHandler
        {
            public readonly StrategyFactory Factory = new StrategyFactory();

            public UIControllerStrategyFactory GetStrategyFactory()
            {
                return Factory;
            }
        }

        [Fact]
        public void PopUpWithModelGetsModelAndArgsAndLeavesActiveWindowsOnClose()
        {
            var model = new WindowModel();
            // The values 7 and "x" are extra arguments that should reach OnPopUpStart unchanged.
            var container = PopUpController.Instance.CreatePopUpWithModel<Window>(model, 7, "x");
            PopUpWindowController closed = null;
            container.Closed += w => closed = w;
            var window = (Window) container.PopUp;

            Assert.Same(model, window.PopUpWindowModel);
            Assert.Equal(new object[] {7, "x"}, window.Args);
            Assert.Contains(container, PopUpController.Instance.ActiveWindows);
            // A baseline is taken because notifications may already have happened during creation;
            // the assertion then needs exactly one more after SetChanged.
            var changes = window.Changes;
            model.SetChanged();
            Assert.Equal(changes + 1, window.Changes);

            // Time advances before and after Close so that any timed open or close can finish
            // before removal and the Closed event are checked.
            EngineLoop.Run(0.5f);
            window.Close();
            EngineLoop.Run(0.5f);

            Assert.DoesNotContain(container, PopUpController.Instance.ActiveWindows);
            Assert.Same(window, closed);
        }

        [Fact]
        public void CloseAllWindowsEmptiesActiveWindowsAtOnceAndReportsEachClose()
        {
            var closed = 0;
            // The subscription is made before either window exists, so both closes are counted.
            PopUpController.Instance.PopUpClosed += w => closed++;
            PopUpController.Instance.CreatePopUp<Window>();
            PopUpController.Instance.CreateOverlayWindow<Window>();

            PopUpController.Instance.CloseAllWindows();
            // The active list must be empty immediately, while the close events are counted only
            // after the loop runs.
            Assert.False(PopUpController.Instance.AnyActiveWindows());

            EngineLoop.Run(0.5f);
            Assert.Equal(2, closed);
        }

        [Fact]
        public void TableShowsACellPerVisibleRowWithThatRowsModel()
        {
            // Five row models are built, with texts row0 through row4.
            var models = Enumerable.Range(0, 5).Select(i => (TableCellModel) new RowCellModel {Text = "row" + i}).ToList();
            var table = new GameObject("Table").AddComponent<Table>();
            ((RectTransform) table.View.transform).sizeDelta = new Vector2(100, 250);

            table.Model = new TableModel(new VirtualLocalDataProvider(5, 5, 5, 1, typeof(RowCellModel), models), 1,
                typeof(RowCompositeCell));
            Assert.Equal(new[] {"row0", "row1", "row2"},
                table.GetVisibleViewsList().Cast<RowCellController>().Select(c => c.Shown));

            // In Unity's ScrollRect, a vertical position of 0 is the bottom; one step lets the
            // table refresh so the last two rows become visible.
            table.View.ScrollRect.verticalNormalizedPosition = 0;
            EngineLoop.Step(0.1f);
            Assert.Equal(new[] {"row3", "row4"},
                table.GetVisibleViewsList().Cast<RowCellController>().Select(c => c.Shown));
        }

        [Fact]
        public void LoadReplacesTheSceneControllerAndStartsTheNewOneWithTheFactorysStrategy()
        {
            var handler = new GameObject("Handler").AddComponent<Handler>();
            // The handler is registered before any Load so that its factory supplies the scene
            // strategies.
            UIManager.AddHandler(handler);

            UIManager.Load(typeof(FirstScene));
            var first = UIManager.CurrentSceneController;
            EngineLoop.Step(0.1f);
            UIManager.Load(typeof(SecondScene));
            EngineLoop.Step(0.1f);

            // This uses == null instead of Assert.Null because Unity's overloaded equality reports
            // destroyed objects as null.
            Assert.True(first == null);
            Assert.IsType<SecondScene>(UIManager.CurrentSceneController);
            Assert.Same(UIManager.CurrentSceneController, handler.Factory.Last.StartedWith);
        }
    }
}
