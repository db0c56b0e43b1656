/*
 * Holds one item as a plain record of an ID, a numeric type, cost, price, description and
 * registration date, each behind a get/set property that stores values unchecked.
 */
using System;

namespace SalonDB
{
    public class Items
    {
        private int item_id;
        private int item_type;
        /// <summary>
        /// Cost and price are decimal, so base-10 amounts such as 0.10 are stored exactly; nothing
        /// here requires price to exceed cost or either to be non-negative.
        /// </summary>
        private decimal item_cost;
        private decimal item_price;
        private string item_description;
        private DateTime item_reg_date;

        public int Item_id
        {
            set { item_id = value; }
            get { return item_id; }
        }
        public int Item_type
        {
            set { item_type = value; }
            get { return item_type; }
        }
        public decimal Item_cost
        {
            set { item_cost = value; }
            get { return item_cost; }
        }
        public decimal Item_price
        {
            set { item_price = value; }
            get { return item_price; }
        }
        public string Item_description
        {
            set { item_description = value; }
            get { return item_description; }
        }
        public DateTime Item_reg_date
        {
            set { item_reg_date = value; }
            get { return item_reg_date; }
        }
    }
}
