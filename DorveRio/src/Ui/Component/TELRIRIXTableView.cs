/*
 * TableView preset as a menu with uneven row heights and a fresh TableRoot, filled with the given
 * sections in order; AddSection appends more sections to the same root later.
 */
namespace DorveRio.Ui.Component
{
    using global::DorveRio.Common;
    using global::DorveRio.Ui.Layout;
    using Xamarin.Forms;

    public class TELRIRIXTableView : TableView
    {
        public TELRIRIXTableView(params TableSection[] tableSections)
        {
            this.Intent = TableIntent.Menu;
            this.Root = new TableRoot();
            this.HasUnevenRows = true;

            foreach (var section in tableSections)
                this.AddSection(section);
        }

        public void AddSection(TableSection section)
        {
            this.Root.Add(section);
        }
    }
}
