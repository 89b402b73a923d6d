/*
 * Data record for an item bought with diamonds: id, display text, icon, owned flag and the diamond
 * price that ShopManager subtracts.
 */
using UnityEngine;

namespace Welrinor.WelrinorShop
{
    public class DiamondItem
    {
        public DiamondItemIds Id { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public Sprite Icon { get; set; }
        public bool IsOwned { get; set; }
        public long Price { get; set; }
    }
}
