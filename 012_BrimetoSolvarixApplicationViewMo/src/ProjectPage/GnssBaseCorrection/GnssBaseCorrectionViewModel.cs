/*
 * Shows the radio types, radio channels and stream types offered by the GNSS unit, lets the user
 * pick one of each, and reports the pick through Xamarin.Forms MessagingCenter. RefreshPage loads
 * the three lists in turn from the unit reached through the injected ISolvarix service. After each
 * load the current selection is kept only if the new list still contains it, and otherwise the
 * first entry is chosen. ApplyStoredValues then replaces those choices with values handed in
 * earlier through SetStoredValues, so SetStoredValues must be called before RefreshPage to take
 * effect. OkCommand and CancelCommand close the choice by sending a result, or null, under one
 * message name.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using System.Windows.Input;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Application.ViewModels.ProjectPage.GnssBaseCorrection.Result;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Mvvm;
using Brimeto.Solvarix.DependencyInjection;
using Xamarin.Forms;
using Command = Brimeto.Solvarix.Core.Utils.Mvvm.Command;

namespace Brimeto.Solvarix.Application.ViewModels.ProjectPage.GnssBaseCorrection
{
  public class GnssBaseCorrectionViewModel : NotificationBase
  {
    /// <summary>
    /// Resolved once in the constructor. Every loader reads GNSSUnit from it and treats a null unit
    /// as offering nothing, which gives empty lists.
    /// </summary>
    private readonly ISolvarix solvarix;

    /// <summary>
    /// The available radio view model list.
    /// </summary>
    private List<RadioViewModel> radioViewModels;

    /// <summary>
    /// The selected radio view model.
    /// </summary>
    private RadioViewModel selectedRadioViewModel;

    /// <summary>
    /// The available channel view model list.
    /// </summary>
    private List<ChannelViewModel> channelViewModels;

    /// <summary>
    /// The selected channel view model.
    /// </summary>
    private ChannelViewModel selectedChannelViewModel;

    /// <summary>
    /// The available stream view model list.
    /// </summary>
    private List<StreamViewModel> streamViewModels;

    /// <summary>
    /// The selected stream view model.
    /// </summary>
    private StreamViewModel selectedStreamViewModel;

    /// <summary>
    /// The radio type.
    /// </summary>
    private radiotype storedRadioType;

    /// <summary>
    /// The stream type.
    /// </summary>
    private streamtype storedStreamType;

    /// <summary>
    /// The channel.
    /// </summary>
    private int storedChannel = -1;

    public List<RadioViewModel> AvailableRadioViewModelList
    {
      get
      {
        // Creates an empty list on first read so bindings never get null before RefreshPage runs.
        // Loaders later replace the backing field with a new list rather than editing this one.
        return this.radioViewModels = this.radioViewModels ?? new List<RadioViewModel>();
      }
    }

    public RadioViewModel SelectedRadioViewModel
    {
      get
      {
        return this.selectedRadioViewModel;
      }
      set
      {
        this.SetProperty(ref this.selectedRadioViewModel, value, "SelectedRadioViewModel");
      }
    }

    public List<ChannelViewModel> AvailableChannelViewModelList
    {
      get
      {
        return this.channelViewModels = this.channelViewModels ?? new List<ChannelViewModel>();
      }
    }

    public ChannelViewModel SelectedChannelViewModel
    {
      get
      {
        return this.selectedChannelViewModel;
      }
      set
      {
        this.SetProperty(ref this.selectedChannelViewModel, value, "SelectedChannelViewModel");
      }
    }

    public List<StreamViewModel> AvailableStreamViewModelList
    {
      get
      {
        return this.streamViewModels = this.streamViewModels ?? new List<StreamViewModel>();
      }
    }

    public StreamViewModel SelectedStreamViewModel
    {
      get
      {
        return this.selectedStreamViewModel;
      }
      set
      {
        this.SetProperty(ref this.selectedStreamViewModel, value, "SelectedStreamViewModel");
      }
    }

    public ICommand OkCommand
    {
      get
      {
        return new Command(() =>
        {
          // Any selection that is still null leaves the matching result field at its default
          // value.
          var result = new GnssBaseCorrectionResult();
          if (this.SelectedRadioViewModel != null)
          {
            result.RadioType = this.SelectedRadioViewModel.RadioType;
          }

          if (this.SelectedChannelViewModel != null)
          {
            result.ChannelNumber = this.SelectedChannelViewModel.ChannelNumber;
          }

          if (this.SelectedStreamViewModel != null)
          {
            result.StreamType = this.SelectedStreamViewModel.StreamType;
          }

          // Subscribers receive this view model as sender along with the filled result. Cancel
          // sends null under the same message name, so a null result means the user cancelled.
          MessagingCenter.Send(this, "GnssBaseCorrectionResult", result);
        });
      }
    }

    public ICommand CancelCommand
    {
      get
      {
        return new Command(() => { MessagingCenter.Send(this, "GnssBaseCorrectionResult", (GnssBaseCorrectionResult)null); });
      }
    }

    public GnssBaseCorrectionViewModel()
    {
      this.solvarix = DependencyManager.Get<ISolvarix>();
    }

    private async Task<List<radiotype>> GetRadioTypes()
    {
      await Task.Delay(200);
      var radioTypes = new List<radiotype>();
      if (this.solvarix.GNSSUnit != null)
      {
        // AddRange copies the unit's entries into a new list, so the view models are built from a
        // snapshot.
        radioTypes.AddRange(this.solvarix.GNSSUnit.RadioTypeList);
      }

      return radioTypes;
    }

    private async Task<List<streamtype>> GetStreamTypes()
    {
      await Task.Delay(200);
      var streamTypes = new List<streamtype>();
      if (this.solvarix.GNSSUnit != null)
      {
        streamTypes.AddRange(this.solvarix.GNSSUnit.StreamTypeList);
      }

      return streamTypes;
    }

    private async Task LoadRadioViewModels()
    {
      List<radiotype> radioTypes = await this.GetRadioTypes();
      // Fresh view model objects are made on every refresh. The old selection survives only if
      // List.Contains finds an equal item by the type's own equality; otherwise the first entry is
      // chosen, or null for an empty list.
      this.radioViewModels = radioTypes.Select(radioType => new RadioViewModel(radioType)).ToList();
      // The backing field was replaced directly, bypassing SetProperty, so the change is announced
      // by hand for bindings to pick up the new list.
      this.RaisePropertyChanged("AvailableRadioViewModelList");
      if (this.SelectedRadioViewModel == null || this.AvailableRadioViewModelList.Contains(this.SelectedRadioViewModel) == false)
        this.SelectedRadioViewModel = this.AvailableRadioViewModelList.FirstOrDefault();
    }

    private async Task LoadStreamViewModels()
    {
      List<streamtype> streamTypes = await this.GetStreamTypes();
      this.streamViewModels = streamTypes.Select(streamType => new StreamViewModel(streamType)).ToList();
      this.RaisePropertyChanged("AvailableStreamViewModelList");
      if (this.SelectedStreamViewModel == null || this.AvailableStreamViewModelList.Contains(this.SelectedStreamViewModel) == false)
        this.SelectedStreamViewModel = this.AvailableStreamViewModelList.FirstOrDefault();
    }

    private async Task LoadChannelViewModels()
    {
      // Channel view models are built in GetChannelViewModels, which also queries the unit and may
      // wait for it.
      List<ChannelViewModel> list = await this.GetChannelViewModels();
      this.channelViewModels = list;

      this.RaisePropertyChanged("AvailableChannelViewModelList");
      if (this.SelectedChannelViewModel == null || this.AvailableChannelViewModelList.Contains(this.SelectedChannelViewModel) == false)
        this.SelectedChannelViewModel = this.AvailableChannelViewModelList.FirstOrDefault();
    }

    private async Task<List<ChannelViewModel>> GetChannelViewModels()
    {
      var list = new List<ChannelViewModel>();
      if (this.solvarix.GNSSUnit != null)
      {
        int channelMin = 1;
        int channelMax = 4;

        int attempts = 1;
        // channelMin and channelMax are set by the unit (out); the defaults stand for the range
        // of 1 to 4 until it answers. The loops below use whatever range comes back.
        List<string> allFrequencies = await Task.Run(() => this.solvarix.GNSSUnit.GetAllRadioFrequencies(out channelMin, out channelMax));
        // Asks again while the unit reports it is still fetching frequencies. Attempts starts at 1
        // and the loop runs only while it is below 3, so there are at most three calls and two
        // one-second waits.
        while (this.solvarix.GNSSUnit.GettingRadioFrequencies && attempts < 3)
        {
          attempts++;
          await Task.Delay(1000);
          allFrequencies = await Task.Run(() => this.solvarix.GNSSUnit.GetAllRadioFrequencies(out channelMin, out channelMax));
        }

        // The receiver may answer no list at all (the driver's default), which counts as no
        // frequencies.
        if (allFrequencies != null && allFrequencies.Count > 0)
        {
          // Each channel number from channelMin to channelMax inclusive is used directly as the
          // index into allFrequencies. With the range 1 to 4 this reads entries 1, 2, 3 and 4.
          for (int index = channelMin; index <= channelMax; index++)
          {
            list.Add(new ChannelViewModel(index, allFrequencies[index]));
          }
        }
        else
        {
          // Without frequencies the channels of the range are still listed, each with an empty
          // frequency text.
          for (int index = channelMin; index <= channelMax;)
          {
            list.Add(new ChannelViewModel(index, string.Empty));
            index++;
          }
        }
      }

      return list;
    }

    /// <summary>
    /// Only records the values. They take effect when ApplyStoredValues runs at the end of the next
    /// RefreshPage. A none type or a channel below 0 means nothing is preselected for that list.
    /// </summary>
    public void SetStoredValues(radiotype radioType, int channel, streamtype streamType)
    {
      this.storedRadioType = radioType;
      this.storedChannel = channel;
      this.storedStreamType = streamType;
    }

    private void ApplyStoredValues()
    {
      if (this.storedRadioType != radiotype.none)
      {
        // Find returns null when the stored type is not among the unit's options, and the
        // selection chosen by the loader then stays.
        RadioViewModel item = this.AvailableRadioViewModelList.Find(this.IsStoredRadioType);
        if (item != null)
        {
          this.RaisePropertyChanged("AvailableRadioViewModelList");
          this.SelectedRadioViewModel = item;
        }
      }

      // Channel 0 and higher count as stored. The field starts at -1, which skips this step until
      // SetStoredValues supplies a channel.
      if (this.storedChannel > -1)
      {
        ChannelViewModel item = this.AvailableChannelViewModelList.Find(this.IsStoredChannel);
        if (item != null)
        {
          this.RaisePropertyChanged("AvailableChannelViewModelList");
          this.SelectedChannelViewModel = item;
        }
      }

      // None means no stream type was stored, so nothing is
      // preselected.
      if (this.storedStreamType != streamtype.none)
      {
        StreamViewModel item = this.AvailableStreamViewModelList.Find(this.IsStoredStreamType);
        if (item != null)
        {
          this.RaisePropertyChanged("AvailableStreamViewModelList");
          this.SelectedStreamViewModel = item;
        }
      }
    }

    /// <summary>
    /// Predicates for List.Find in ApplyStoredValues; each compares against the stored field as it
    /// is at the moment Find runs.
    /// </summary>
    private bool IsStoredRadioType(RadioViewModel radioViewModel)
    {
      return radioViewModel.RadioType == this.storedRadioType;
    }

    private bool IsStoredChannel(ChannelViewModel channelViewModel)
    {
      return channelViewModel.ChannelNumber == this.storedChannel;
    }

    private bool IsStoredStreamType(StreamViewModel streamViewModel)
    {
      return streamViewModel.StreamType == this.storedStreamType;
    }

    /// <summary>
    /// The order matters: the loaders first set fallback selections, then ApplyStoredValues
    /// overrides them where the stored value exists in the fresh lists. Each step is awaited before
    /// the next, so the lists and selections are never changed by two steps at once.
    /// </summary>
    public async Task RefreshPage()
    {
      await this.LoadRadioViewModels();
      await this.LoadChannelViewModels();
      await this.LoadStreamViewModels();
      this.ApplyStoredValues();
    }
  }
}
