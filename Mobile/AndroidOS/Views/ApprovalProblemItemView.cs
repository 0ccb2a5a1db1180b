/*
 * Builds a block with a heading and a vertical list of problem rows from an ApprovalProblemsItem.
 * Each Update rebuilds the list, creating one ProblemItemView per problem string.
 */
using Android.Widget;
using Android.Views;
using Android.Content;
using Fabric.ViewModels;

namespace Mobile.AndroidOS.Views
{
    public class ApprovalProblemItemView : ViewHost
    {
        public TextView ProblemsHeader { get; }
        public LinearLayout ProblemsList { get; }

        public override View View { get; }

        public ApprovalProblemItemView(Context context,
                                              ViewGroup parent) : base(context, parent)
        {
            View = LayoutInflater.From(context).Inflate(
                Resource.Layout.ApprovalProblemsItemView, parent, attachToRoot: false);

            ProblemsHeader = View.FindViewById<TextView>(Resource.Id.ProblemsHeader);
            ProblemsList = View.FindViewById<LinearLayout>(Resource.Id.ProblemsList);
        }

        public void Update(object obj)
        {
            // The as-cast gives null for any other type, which makes the next line throw.
            ApprovalProblemsItem model = obj as ApprovalProblemsItem;

            ProblemsHeader.Text = model.Heading;

            // Clearing first stops repeated updates from appending rows; for example, two updates
            // with three problems each still leave three rows.
            ProblemsList.RemoveAllViews();

            foreach (string problem in model.Problems)
            {
                // The child is inflated against ProblemsList only for layout parameters, so it
                // must be added explicitly on the next line.
                ProblemItemView problemItemView = new ProblemItemView(Context, ProblemsList);
                ProblemsList.AddView(problemItemView.View);
                problemItemView.Update(problem);
            }   
        }
    }
}
