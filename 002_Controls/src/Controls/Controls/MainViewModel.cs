/*
 * Builds a SuperListBoxController and sets it so that Ctrl plus the left mouse button highlights
 * items, then exposes commands that act on the controller's current highlighted ids. New items and
 * new data contexts take their numbers from one shared counter, nextItemId, so those numbers keep
 * rising across both kinds of command. When highlights change, the controller's event makes the
 * view re-query the two commands that need at least one highlighted item. Indent and dedent
 * rebuild the ancestor chain of the first highlighted item from the item order before they work
 * out its new parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Controls
{
    class MainViewModel : ViewModel
    {
        private readonly SuperListBoxController controller;
        /// <summary>
        /// Shared counter used for new item ids and for new data-context text; it only ever
        /// increases.
        /// </summary>
        private int nextItemId = 0;

        public SuperListBoxController ListBoxController => controller;

        public RelayCommand ClearSelectionCommand { get; init; }
        public RelayCommand HighlightAllCommand { get; init; }
        public RelayCommand ClearHighlightsCommand { get; init; }

        public RelayCommand AddSectionToEndCommand { get; init; }
        public RelayCommand AddElementToEndCommand { get; init; }
        public RelayCommand FlipTemplatesCommand { get; init; }
        public RelayCommand UpdateDataContextsCommand { get; init; }

        public RelayCommand IndentCommand { get; init; }
        public RelayCommand DedentCommand { get; init; }

        public RelayCommand ExpandCommand { get; init; }
        public RelayCommand ExpandOnlyCommand { get; init; }
        public RelayCommand CollapseCommand { get; init; }
        public RelayCommand CollapseOnlyCommand { get; init; }

        public RelayCommand FilterInCommand { get; init; }
        public RelayCommand FilterInOnlyCommand { get; init; }
        public RelayCommand FilterOutCommand { get; init; }
        public RelayCommand FilterOutOnlyCommand { get; init; }

        public MainViewModel()
        {
            controller = new SuperListBoxController();
            // Highlighting needs Control held with a left click.
            controller.InteractionOptions = new SuperListBoxInteractionOptions {
                HighlightButton = MouseButton.Left,
                HighlightModifiers = ModifierKeys.Control,
            };
            // Without this handler the Flip and Update buttons would keep their first enabled
            // state after highlights change.
            controller.HighlightsChanged += Controller_HighlightsChanged;
            controller.ItemExpandedOrCollapsedByUser += Controller_ItemExpandedOrCollapsedByUser;

            ClearSelectionCommand = new RelayCommand(_ => clearSelection());
            HighlightAllCommand = new RelayCommand(_ => highlightAll());
            ClearHighlightsCommand = new RelayCommand(_ => clearHighlights());

            // Sections use template 0 and cannot be selected; elements use template 1 and can.
            AddSectionToEndCommand = new RelayCommand(_ => addToEnd(num: 1, templateId: 0, isSelectable: false));
            AddElementToEndCommand = new RelayCommand(_ => addToEnd(num: 1, templateId: 1, isSelectable: true));

            // Both of these are enabled only while something is highlighted.
            FlipTemplatesCommand = new RelayCommand(_ => flipHighlightedTemplates(), _ => controller.HighlightedIds.Count > 0);
            UpdateDataContextsCommand = new RelayCommand(_ => updateDataContexts(), _ => controller.HighlightedIds.Count > 0);

            IndentCommand = new RelayCommand(_ => indent());
            DedentCommand = new RelayCommand(_ => dedent());

            ExpandCommand = new RelayCommand(_ => expand());
            ExpandOnlyCommand = new RelayCommand(_ => expandOnly());
            CollapseCommand = new RelayCommand(_ => collapse());
            CollapseOnlyCommand = new RelayCommand(_ => collapseOnly());

            FilterInCommand = new RelayCommand(_ => filterIn());
            FilterInOnlyCommand = new RelayCommand(_ => filterInOnly());
            FilterOutCommand = new RelayCommand(_ => filterOut());
            FilterOutOnlyCommand = new RelayCommand(_ => filterOutOnly());
        }

        public void OnLoaded()
        {
        }

        private void addToEnd(int num, int templateId, bool isSelectable)
        {
            // The items are created lazily as AddRange enumerates them, so each one takes the next
            // counter value in order.
            controller.AddRange(Enumerable.Range(0, num)
                .Select(_ => getNextItem(templateId, isSelectable)));
        }

        private SuperListBoxItem getNextItem(int templateId, bool isSelectable)
        {
            int nextId = nextItemId++;
            // The item shows its id as text and starts at the top level (parent -1), expanded,
            // visible and not highlighted.
            return new SuperListBoxItem(
                id: nextId,
                dataContext: $"{nextId}",
                parentId: -1,
                templateId: templateId,
                isSelectable: isSelectable,
                isCollapsed: false,
                isFilteredOut: false,
                isHighlightable: true,
                isHighlighted: false);
        }

        private void clearSelection()
        {
            // Passing null selects nothing, which clears the selection without moving the
            // viewport.
            controller.Select(null, SuperListBoxSelectionOffsetMode.NoViewportTracking);
        }

        private void highlightAll()
        {
            controller.HighlightAll();
        }

        private void clearHighlights()
        {
            controller.RemoveHighlightFromAll();
        }

        private void flipHighlightedTemplates()
        {
            controller.UpdateTemplateIds(controller.HighlightedIds.Select(id =>
            {
                // Toggles between template 0 and 1; any other template id becomes 0.
                int newTemplateId = controller.GetTemplateId(id) == 0 ? 1 : 0;
                return (id, newTemplateId);
            }));
        }

        private void updateDataContexts()
        {
            controller.UpdateDataContext(controller.HighlightedIds.Select(id =>
            {
                // Each highlighted item gets fresh text from the shared counter, so the next added
                // item's id skips past these values.
                return (id, dataContext: (object)$"{nextItemId++}");
            }));
        }

        private void Controller_HighlightsChanged(SuperListBoxInteractionSource _)
        {
            // Makes the view call CanExecute again on both commands, which depends on the
            // highlight count.
            FlipTemplatesCommand.SignalCanExecuteChanged();
            UpdateDataContextsCommand.SignalCanExecuteChanged();
        }

        private void Controller_ItemExpandedOrCollapsedByUser(SuperListBoxItemExpandedOrCollapsedByUserArgs obj)
        {

        }

        /// <summary>
        /// Only the first highlighted id is moved.
        /// </summary>
        private void indent()
        {
            if (controller.HighlightedIds.Count == 0)
                return;

            int id = controller.HighlightedIds[0];
            int index = controller.GetIndex(id);
            int currIndentId = controller.GetParentId(id);

            // Walking the items before the target rebuilds the chain of open ancestors: for each
            // item, pop until its parent is on top, then push it.
            Stack<int> parents = new Stack<int>();
            parents.Push(-1);
            for (int i = 0; i < index; i++)
            {
                int nextId = controller.GetIdAt(i);
                int nextIndentId = controller.GetParentId(nextId);
                while(parents.Peek() != nextIndentId)
                {
                    parents.Pop();
                }
                parents.Push(nextId);
            }

            // Stack enumeration runs top-first, so list[0] is the item just before the target and
            // the last entry is -1. Example: A(-1), B(A), C(A) with C targeted gives [B, A, -1].
            List<int> list = parents.ToList();
            int indexInParents = list.IndexOf(currIndentId);
            // Index 0 means the current parent is the item just before the target, so there is no
            // earlier sibling to nest under.
            if (indexInParents == 0)
                return;

            // One step deeper in the chain is the nearest earlier sibling; in the example, C's new
            // parent is B.
            int parentId = list[indexInParents - 1];

            List<int> children = new List<int>();
            // Gathers the later direct children of the target and pairs them with the same new
            // parent.
            for (int i = index + 1; i < controller.Count; i++)
            {
                int childId = controller.GetIdAt(i);
                if (controller.GetParentId(childId) == id)
                    children.Add(childId);
            }

            List<(int id, int parentId)> updates = new List<(int id, int parentId)>
            {
                (id, parentId)
            };
            updates.AddRange(children.Select(cId => (cId, parentId)));
        }

        private void dedent()
        {
            if (controller.HighlightedIds.Count == 0)
                return;

            int firstId = controller.HighlightedIds[0];
            int index = controller.GetIndex(firstId);
            int parentId = controller.GetParentId(firstId);

            // Same ancestor-chain walk as indent, ending at the item just before the target.
            Stack<int> parents = new Stack<int>();
            parents.Push(-1);
            for (int i = 0; i < index; i++)
            {
                int nextId = controller.GetIdAt(i);
                int nextParentId = controller.GetParentId(nextId);
                while (parents.Peek() != nextParentId)
                {
                    parents.Pop();
                }
                parents.Push(nextId);
            }

            List<int> list = parents.ToList();
            int indexInParents = list.IndexOf(parentId);
            // The last entry is -1, so a top-level item cannot be dedented further.
            if (indexInParents == list.Count - 1)
                return;

            // One step toward the root is the grandparent. Example: A(-1), B(A) with B targeted
            // gives [A, -1], so B moves to -1.
            int newParentId = list[indexInParents + 1];

            List<int> children = new List<int>();
            // Collects later items that share the old parent.
            for (int i = index + 1; i < controller.Count; i++)
            {
                int childId = controller.GetIdAt(i);
                if (controller.GetParentId(childId) == parentId)
                    children.Add(childId);
            }

            List<(int id, int parentId)> updates = new List<(int id, int parentId)>
            {
                (firstId, newParentId)
            };
            // Those later siblings are paired with the dedented item as their new parent.
            updates.AddRange(children.Select(cId => (cId, firstId)));
        }

        private void expand()
        {
            controller.Expand(controller.HighlightedIds);
        }

        private void expandOnly()
        {
            controller.Expand(controller.HighlightedIds, onlyValidScope: true);
        }

        private void collapse()
        {
            controller.Collapse(controller.HighlightedIds);
        }

        private void collapseOnly()
        {
            controller.Collapse(controller.HighlightedIds, onlyValidScope: true);
        }

        private void filterIn()
        {
            controller.FilterIn(controller.HighlightedIds);
        }

        private void filterInOnly()
        {
            controller.FilterIn(controller.HighlightedIds, onlyValidScope: true);
        }

        private void filterOut()
        {
            controller.FilterOut(controller.HighlightedIds);
        }

        private void filterOutOnly()
        {
            controller.FilterOut(controller.HighlightedIds, onlyValidScope: true);
        }
    }
}
