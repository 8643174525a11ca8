/*
 * Lists the categories of one channel type as tiles each time the controller raises
 * LoginSuccessful, replacing the previous tiles. Clicking a tile opens the live channel list, or,
 * for movies and series, the movie list panel.
 */
using UnityEngine;

namespace frame8.ScrollRectItemsAdapter
{
    public class IPTVScroolView_MovieCategory : MonoBehaviour
    {
        public TypeOfChannels typeOfChannels;

        GameController controller => GameController.Instance;

        /// <summary>
        /// Awake only subscribes, so typeOfChannels may be set after the component is added but
        /// must be set before the event fires.
        /// </summary>
        private void Awake() => controller.LoginSuccessful += ShowCategories;

        void ShowCategories()
        {
            ServerAPIDATA channels = controller.CurrentUserChannels;
            controller.ScreenHandlerInstance.ClearList(transform);
            foreach (Categories category in typeOfChannels == TypeOfChannels.LiveStream ? channels.categories_LiveStream : typeOfChannels == TypeOfChannels.Movies ? channels.categories_Movie : channels.categories_Series)
            {
                controller.ScreenHandlerInstance.CreateTile(transform, category.category_name, () =>
                {
                    if (typeOfChannels == TypeOfChannels.LiveStream)
                    {
                        controller.OpenChannelListPanel(category);
                    }
                    else
                    {
                        controller.OpenMovieListPanel(category, this, typeOfChannels);
                    }
                });
            }
        }
    }
}
