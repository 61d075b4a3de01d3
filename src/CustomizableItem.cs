/*
 * Serializable item lists, one array per category; each entry holds a price and a purchased flag.
 */
using System;

[Serializable]
public class CustomizableItem {

    public Item[] cat;
    public Item[] friends;
    public Item[] clothes;
    public Item[] hats;
    public Item[] goggles;
    public Item[] collars;
    public Item[] pendants;
}

[Serializable]
public class Item {

    public int price;
    public bool isPurchased;
}
