/*
 * Data for a shop entry. Id, title, description, icon and tags are set only through the
 * constructor. Price text, price background, owned sprite, visibility and the click action can be
 * changed later.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Welrinor.WelrinorShop
{
    public class Item
    {
        public Item(string id, string title, string description, Sprite icon, List<Tag> tags, string priceText, Sprite priceBgSprite, Sprite ownedSprite, bool isVisible, Action onClick)
        {
            Id = id;
            Title = title;
            Description = description;
            Icon = icon;
            Tags = tags;
            PriceText = priceText;
            PriceBgSprite = priceBgSprite;
            OwnedSprite = ownedSprite;
            IsVisible = isVisible;
            this.onClick = onClick;
        }

        public string Id { get; private set; }
        public string Title { get; private set; }
        public string Description { get; private set; }
        public Sprite Icon { get; private set; }
        public List<Tag> Tags { get; private set; }
        public string PriceText { get; set; }
        public Sprite PriceBgSprite { get; set; }
        /// <summary>
        /// The constructor does not set this, so every item starts not owned.
        /// </summary>
        public bool IsOwned { get; set; }
        public Sprite OwnedSprite { get; set; }
        public bool IsVisible { get; set; }
        public Action onClick { get; set; }
    }
}
