using System.Collections.Generic;
using UnityEngine;

namespace frame8.ScrollRectItemsAdapter
{
    public class IPTVScroolView_MovieCategory : MonoBehaviour
    {
        public TypeOfChannels typeOfChannels;

        private void Awake() => GameController.Instance.LoginSuccessful += ShowCategories;

        void ShowCategories()
        {
            ServerAPIDATA channels = GameController.Instance.CurrentUserChannels;
            List<Categories> categories = typeOfChannels == TypeOfChannels.LiveStream ? channels.categories_LiveStream : typeOfChannels == TypeOfChannels.Movies ? channels.categories_Movie : channels.categories_Series;
            GameController.Instance.ScreenHandlerInstance.ClearList(transform);
            foreach (Categories category in categories)
            {
                GameController.Instance.ScreenHandlerInstance.CreateTile(transform, category.category_name, () => OpenCategory(category));
            }
        }

        void OpenCategory(Categories category)
        {
            if (typeOfChannels == TypeOfChannels.LiveStream)
            {
                GameController.Instance.OpenChannelListPanel(category);
            }
            else
            {
                GameController.Instance.OpenMovieListPanel(category, this, typeOfChannels);
            }
        }
    }
}
