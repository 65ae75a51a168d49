/*
 * Pairs badge results with point results for one saved widget.
 */
using Marvin.Models.InputModels;

namespace APIServices.Interfaces
{
    public class SaveWidgetResultsModel
    {
        public UserBadgeInputModel BadgeResults { get; set; }

        public UserDetailsInputModel PointResults { get; set; }
    }
}
