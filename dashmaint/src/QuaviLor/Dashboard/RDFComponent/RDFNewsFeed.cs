using System;

namespace QuaviLor.Dashboard.RDFComponent
{
	/// <summary>
	/// Stores an array of NewsFeedItem
	/// </summary>
	public class RDFNewsFeed
	{
		/// <summary>
		/// Null until the first AddItem and again after Clear.
		/// </summary>
		public ItemClass [] Items;

		/// <summary>
		/// Ctors
		/// </summary>
		public RDFNewsFeed()
		{
		}
		/// <summary>
		/// Clears this instance.
		/// </summary>
		public void Clear()
		{
			try
			{
				// If Items is null, Length throws and the catch falls through to setting it null.
				for(int i=0; i<this.Items.Length; i++)
				{
					GC.ReRegisterForFinalize(this.Items[i]);
					this.Items[i] = null;
				}
			}
			catch(NullReferenceException ex)
			{}
			this.Items = null;

		}

		/// <summary>
		/// Adds a newsfeed item.
		/// </summary>
		/// <param name="Title">The title</param>
		/// <param name="URL">The URL.</param>
		public void AddItem(string Title, string URL)
		{
			ItemClass tempItem = new ItemClass();
			System.Collections.ArrayList tempArray = new System.Collections.ArrayList();
			tempItem.Title = Title;
			tempItem.URL = URL;

			try
			{
				// On the first add Items is null, so the catch leaves tempArray empty and only the
				// new item is stored.
				for(int i=0; i<Items.Length; i++)
				{
					tempArray.Add(Items[i]);
				}
			}
			catch(NullReferenceException eb)
			{}

			tempArray.Add(tempItem);
			Items = null;
			// Rebuilt one slot longer on every add, keeping feed order with the new item last; for
			// example, 3 items become 4.
			Items = new ItemClass    [tempArray.Count];
			for(int i=0; i<tempArray.Count; i++)
			{
				Items[i] = (ItemClass)tempArray[i];
			}
		}
	}

	/// <summary>
	/// Class defining a single newsfeed item.
	/// </summary>
	public class ItemClass
	{
		/// <summary>
		/// News item title
		/// </summary>
		public string Title;

		/// <summary>
		/// News item's URL
		/// </summary>
		public string URL;
	}
}
