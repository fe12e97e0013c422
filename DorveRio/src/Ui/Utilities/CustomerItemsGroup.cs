/*
 * CustomerItemsGroup is a titled list of ModelGroup entries, and each ModelGroup holds a number
 * and a multi-line details text.
 */
using System.Collections.Generic;

namespace DorveRio.Ui.Utilities
{
    public class CustomerItemsGroup : List<ModelGroup>
    {
        public CustomerItemsGroup()
        {
        }

        public string Title { get; set; }

        public static IList<CustomerItemsGroup> All { get; private set; }

        private void AddGroupTitle(string letter)
        {
            Title = letter;
        }
    }

    public class ModelGroup
    {
        public string Number { get; set; }

        public string Details { get; set; }

        private void AddNumber(string number)
        {
            Number = number;
        }

        private void AddDetails(string name, string street, string zipCode, string city)
        {
            // For example ("Name", "Street 1", "12345", "City") gives three lines: Name, Street 1,
            // then "12345 City".
            Details = string.Format("{0}\n{1}\n{2} {3}", name, street, zipCode, city);
        }
    }

    public class TEST
    {
    }
}
