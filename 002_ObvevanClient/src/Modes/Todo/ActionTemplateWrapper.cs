/*
 * Adapter that lets the detail control's combos and project list edit an IActionTemplate.
 * PeriodCreationType and PeriodCreationTypeDay each read and write one masked half of the
 * template's single PeriodCreationType flags. Project stands in a placeholder string for a null
 * project.
 */
using Obvevan.Addins.Sdk;
using T = Obvevan.Client.Properties.Resources;

namespace Obvevan.Client.Modes.Todo
{
    class ActionTemplateWrapper
    {
        private readonly IActionTemplate template;

        public ActionTemplateWrapper(IActionTemplate template)
        {
            this.template = template;
        }

        public TemplatePeriodCreationType PeriodCreationType
        {
            get
            {
                return template.PeriodCreationType &
                       TemplatePeriodCreationType.WeekMask;
            }
            // A new ordinal is OR'd with the current weekday half, which replaces the old ordinal
            // bits. UseCreationPoint instead replaces the whole value and drops the weekday.
            set
            {
                if (value != TemplatePeriodCreationType.UseCreationPoint)
                {
                    template.PeriodCreationType = PeriodCreationTypeDay | value;
                }
                else
                {
                    template.PeriodCreationType = value;
                }
            }
        }

        public TemplatePeriodCreationType PeriodCreationTypeDay
        {
            get
            {
                return template.PeriodCreationType &
                       TemplatePeriodCreationType.WeekdayMask;
            }
            // Ignored for monthly templates that use the creation point. Otherwise the new weekday
            // is OR'd with the current ordinal half, which replaces the old weekday bits.
            set
            {
                if (template.PeriodType != TemplatePeriodType.Month ||
                    PeriodCreationType != TemplatePeriodCreationType.UseCreationPoint)
                {
                    template.PeriodCreationType = PeriodCreationType | value;
                }
            }
        }

        public object Project
        {
            get
            {
                object project = template.Project;
                if (project == null)
                {
                    project = T.ActionTemplateProjectDefault;
                }
                return project;
            }
            set
            {
                // Any value that is not an IProject, such as the placeholder, clears the project.
                template.Project = value as IProject;
            }
        }
    }
}
