/*
 * Holds one step of a project-loading display: its status, its step type and an optional progress
 * value, with change notifications for bound views. Its title is computed from the step type
 * through a translation manager resolved at construction.
 */
using System;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.Core.Utils.Mvvm;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.TypesAndEnums;

namespace Brimeto.Solvarix.Application.ViewModels.ProjectLoadingPage
{
    public class ProjectLoadingStepViewModel : NotificationBase
    {
        private LoadProjectStepStatus loadProjectStepStatus;

        private LoadProjectStepType loadProjectStepType;

        private readonly ITranslationManager _translationManager;

        private int? progress;

        public LoadProjectStepStatus LoadProjectStepStatus
        {
            get => loadProjectStepStatus;
            set => SetProperty(ref loadProjectStepStatus, value);
        }

        public LoadProjectStepType LoadProjectStepType
        {
            get => loadProjectStepType;
            set
            {
                // Title has no backing field, so it must be announced separately; this happens
                // only when SetProperty returns true for the new type.
                if (SetProperty(ref loadProjectStepType, value))
                {
                    RaisePropertyChanged("Title");
                }
            }
        }

        /// <summary>
        /// The step's shown name: the translation of its step type (the type's name where no translation exists).
        /// </summary>
        public string Title => _translationManager.GetTranslationFromId(LoadProjectStepType.ToString());

        public int? Progress
        {
            get => progress;
            set => SetProperty(ref progress, value);
        }

        /// <summary>
        /// A step created without status or progress starts as InProgress with no progress value.
        /// </summary>
        public ProjectLoadingStepViewModel(LoadProjectStepType loadProjectStepType,
            LoadProjectStepStatus loadProjectStepStatus = LoadProjectStepStatus.InProgress, int? progress = null)
        {
            // Resolved before the step type is assigned, so Title is readable from then on.
            _translationManager = DependencyManager.Get<ITranslationManager>();
            LoadProjectStepStatus = loadProjectStepStatus;
            LoadProjectStepType = loadProjectStepType;
            Progress = progress;
        }
    }
}
