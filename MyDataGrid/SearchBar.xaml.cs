/*
 * Provides a sliding search panel for the enclosing AwrdsDataGrid. The toggle button, or Ctrl+F
 * pressed on the grid, opens or closes the panel through storyboard resources. Typing finds every
 * record with a cell whose text contains the input, ignoring case, tags each match with "match"
 * and scrolls to the first one; next and prev then step through the matches. Loaded must run
 * before any text change, because it finds the grid, hooks its KeyDown, binds its Tag to the
 * search text and creates the result list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Windows.Input;
using Infragistics.Windows;
using Infragistics.Windows.DataPresenter;

namespace MyDataGrid
{
    public partial class SearchBar : UserControl
    {
        /// <summary>
        /// Null when no AwrdsDataGrid is an ancestor; searching then finds nothing, and Ctrl+F is
        /// not hooked.
        /// </summary>
        XamDataGrid grid;
        /// <summary>
        /// Shared by the button and Ctrl+F, so both toggles agree on which storyboard to run next.
        /// </summary>
        bool isOpen = false;
        /// <summary>
        /// Holds matches in scan order; currentIndex is the position that next and prev move from.
        /// </summary>
        List<Record> resultRecords;
        int currentIndex;

        public SearchBar()
        {
            InitializeComponent();
        }

        private void Button_Click(Object sender, RoutedEventArgs e)
        {
            if (isOpen)
            {
                // Clearing the box also raises TextChanged, which strips the "match" tags and
                // empties the results.
                Storyboard sb = this.TryFindResource("CloseSearchBar") as Storyboard;
                this.BeginStoryboard(sb);
                searchBox.Text = "";

                isOpen = false;
            }
            else
            {
                Storyboard sb = this.TryFindResource("OpenSearchBar") as Storyboard;
                this.BeginStoryboard(sb);
                
                isOpen = true;
            }
        }

        void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Walks up from this control to the AwrdsDataGrid that hosts it in the footer.
            grid = Utilities.GetAncestorFromType(sender as DependencyObject, typeof(AwrdsDataGrid), false) as XamDataGrid;

            if(grid!=null)
            {
                grid.KeyDown += UserControl_KeyDown;

                // Two-way binding keeps the grid's Tag equal to the search text, and a value
                // written to Tag flows back into the box.
                Binding b = new Binding();
                b.Source = searchBox;
                b.Path = new PropertyPath("Text");
                b.Mode = BindingMode.TwoWay;

                grid.SetBinding(XamDataGrid.TagProperty, b);
            }
            
            resultRecords= new List<Record>();
        }

        private void searchBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string text = (sender as TextBox).Text.ToLower();
            
            // Earlier matches lose their tag before the list is rebuilt, so only records matching
            // the current text stay tagged.
            foreach (Record rec in resultRecords)
            {
                rec.Tag = "";
            }
            resultRecords.Clear();
            currentIndex = 0;
            // Empty text ends the search with no matches and the index at 0.
            if (text.Equals("")) return;

            // Top-level records form either a plain collection or a group-by collection; each
            // branch scans one kind.
            if (grid!=null && grid.Records is DataRecordCollection) 
            {
                foreach (DataRecord dataRec in grid.Records)
                {
                    foreach(Cell cell in dataRec.Cells)
                    {
                        if (cell.Value != null)
                        {
                            string str = cell.Value.ToString().ToLower();
                            // Matching is a case-insensitive substring test on the cell's
                            // ToString, so "Smith" matches "MIT"; break adds a record once even if
                            // several of its cells match.
                            if (str.Contains(text))
                            {
                                dataRec.Tag = "match";
                                resultRecords.Add(dataRec);
                                break;
                            }
                        }
                    }
                }
            }
            if (grid!=null && grid.Records is GroupByRecordCollection)
            {
                foreach (GroupByRecord gr in grid.Records)
                {
                    AddMatchingRecords(gr, resultRecords, text);
                }
            }
           
            if (resultRecords.Count > 0)
            {
                currentIndex = 0;
                // The first match is only scrolled into view and not activated; the first next
                // moves to index 1.
                grid.BringRecordIntoView(resultRecords[currentIndex]);
            }
                
        }

        /// <summary>
        /// Walks group children depth first, recursing into nested groups, so matches are collected
        /// in display order.
        /// </summary>
        public void AddMatchingRecords(GroupByRecord gr, List<Record> recList, string text)
        {
            if (gr.HasChildren)
            {
                foreach (Record rec in gr.ChildRecords)
                {
                    if (rec is DataRecord)
                    {
                        foreach (Cell cell in (rec as DataRecord).Cells)
                        {
                            if (cell.Value == null) continue;
                            string str = cell.Value.ToString().ToLower();
                            if (str.Contains(text))
                            {
                                rec.Tag = "match";
                                recList.Add(rec);
                                break;
                            }
                        }
                    }
                    if (rec is GroupByRecord)
                    {
                        AddMatchingRecords(rec as GroupByRecord, recList, text);
                    }
                }
            }
        }

        private void next_Click(object sender, RoutedEventArgs e)
        {
            // No wraparound: with 3 results, next at index 2 shows the message, and with an empty
            // list Count - 1 is -1, so the message always shows.
            if (currentIndex < resultRecords.Count - 1)
            {
                currentIndex++;
                grid.BringRecordIntoView(resultRecords[currentIndex]);
                grid.ActiveRecord = resultRecords[currentIndex];
            }
            else
            {
                MessageBox.Show("No More Results Found");
            }
        }

        private void prev_Click(object sender, RoutedEventArgs e)
        {
            // Stops at index 0, which is also the position set after every new search.
            if (currentIndex > 0)
            {
                currentIndex--;
                grid.BringRecordIntoView(resultRecords[currentIndex]);
                grid.ActiveRecord = resultRecords[currentIndex];
            }
            else
            {
                MessageBox.Show("No More Results Found");
            }
        }

        private void UserControl_KeyDown(object sender, KeyEventArgs e)
        {
            // Only the left Ctrl key counts; marking the event handled stops the grid from also
            // acting on Ctrl+F.
            if (e.Key == Key.F && Keyboard.IsKeyDown(Key.LeftCtrl))
            {
                if (isOpen)
                {
                    Storyboard sb = this.TryFindResource("CloseSearchBar") as Storyboard;
                    this.BeginStoryboard(sb);
                    searchBox.Text = "";

                    isOpen = false;
                }
                else
                {
                    Storyboard sb = this.TryFindResource("OpenSearchBar") as Storyboard;
                    this.BeginStoryboard(sb);

                    isOpen = true;
                }
                e.Handled = true;
            }
        }
    }
}
