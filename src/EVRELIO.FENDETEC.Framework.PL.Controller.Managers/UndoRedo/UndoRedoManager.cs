using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Platform.Common.Entities;
using EVRELIO.WELDATEC.Platform.Common.Interfaces;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Base;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.UIDataStructures;
using EVRELIO.FENDETEC.FendeTecSubSystem.ScreenManager;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;

namespace EVRELIO.FENDETEC.Framework.PL.Controller.Managers.UndoRedo
{
    public class UndoRedoManager
    {
        /// <summary>
        /// stack used for Undo
        /// </summary>
        private Stack<DesignerUndoRedoAction> _UndoStack;

        /// <summary>
        /// stack used for Redo
        /// </summary>
        private Stack<DesignerUndoRedoAction> _RedoStack;


        /// <summary>
        /// event that gets raised as a request to perform undo/redo tasks for this operation
        /// subscribers must provide implementation to perform undoredo operations for each of the action types
        /// </summary>
        public event ProcessUndoRedoOperationHandler ProcessUndoRedoOperation;

        /// <summary>
        /// event gets raised as a request to bring a specific screen in focus
        /// </summary>
        public event BringScreenInFocusHandler BringScreenInFocus;

        private UndoRedoManager()
        {
            _UndoStack = new Stack<DesignerUndoRedoAction>();
            _RedoStack = new Stack<DesignerUndoRedoAction>();
        }

        private static UndoRedoManager _Instance;
        /// <summary>
        /// singleton instance of UndoRedoManager class
        /// </summary>
        public static UndoRedoManager Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new UndoRedoManager();
                }
                return _Instance;
            }

        }

        /// <summary>
        /// gives us the opposite action corresponding to the provided action
        /// say we supply add as argument, it provides us remove
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        public static ActionEnum GetAntiAction(ActionEnum action)
        {
            ActionEnum antiAction = ActionEnum.UNDEFINED;

            switch (action)
            {
                case ActionEnum.ADD_GALNERA:
                    antiAction = ActionEnum.REMOVE_GALNERA;
                    break;
                case ActionEnum.REMOVE_GALNERA:
                    antiAction = ActionEnum.ADD_GALNERA;
                    break;
                case ActionEnum.MOVE_GALNERA:
                    antiAction = ActionEnum.MOVE_GALNERA;
                    break;
                case ActionEnum.RESIZE_GALNERA:
                    antiAction = ActionEnum.RESIZE_GALNERA;
                    break;
                case ActionEnum.ROTATE_GALNERA:
                    antiAction = ActionEnum.ROTATE_GALNERA;
                    break;
                case ActionEnum.MOVE_RESIZE_GALNERA:
                    antiAction = ActionEnum.MOVE_RESIZE_GALNERA;
                    break;
                case ActionEnum.REORDER_IN_Z_AXIS:
                    antiAction = ActionEnum.REORDER_IN_Z_AXIS;
                    break;
                default:
                    antiAction = ActionEnum.UNDEFINED;
                    break;
            }

            return antiAction;
        }

        /// <summary>
        /// we should remove all those undo redo actions where for the closing screen
        /// we may have atmost two viscons for a particular action and if the screen id value is
        /// for the closing screen we should remove all such entries
        /// </summary>
        /// <param name="closingScreenID"></param>
        public void RemoveUndoRedoEntriesForClosedScreen(long closingScreenID)
        {
            RemoveEntriesForClosedScreen(closingScreenID, ref this._UndoStack);
            RemoveEntriesForClosedScreen(closingScreenID, ref this._RedoStack);
        }

        private void RemoveEntriesForClosedScreen(long closingScreenID,
            ref Stack<DesignerUndoRedoAction> stackCollection)
        {
            try
            {
                // entries that needs to be removed
                List<int> indexList = new List<int>();

                // find out index of all entries that needs to be removed

                // we just need to check whether the first galnera's screen always since for each
                //operation atleast one galnera will always be present
                int index = 0;
                foreach (DesignerUndoRedoAction undoEntry in stackCollection)
                {
                    if (undoEntry.AffectedViscons.Count > 0)
                    {
                        if (undoEntry.AffectedViscons[0].GetGalneraParameters().GetScreenID() == closingScreenID)
                        {
                            indexList.Add(index);
                        }
                    }
                    index++;
                }

                //convert to list so that we can remove desired enteries
                var listOfEntries = stackCollection.ToList();

                int removedCount = 0;

                foreach (int requiredIndex in indexList)
                {
                    //since when we remove entries at a index, the index will get re adjusted
                    //hence we must discount by trhe elements removedCount
                    listOfEntries.RemoveAt(requiredIndex + removedCount);

                    //one element is removed
                    removedCount--;
                }

                //set to null so that previous memeory gets deallocated
                stackCollection = null;

                //the list holds the top entry first, so reverse it to keep the order when pushing back
                listOfEntries.Reverse();

                //creata a new stack with the remaining entries
                stackCollection = new Stack<DesignerUndoRedoAction>(listOfEntries);
            }
            catch (Exception e)
            {
                PlatformDiagnosticLogger.Instance.Logger.Error
                    (MethodBase.GetCurrentMethod().DeclaringType.Namespace, e.Message, e.StackTrace);
            }
        }

        /// <summary>
        /// clears the undo redo lists entry
        /// </summary>
        public void ClearUndoRedoStack()
        {
            // to free all the entries from the undo stack
            // the memory of each viscons is not freed earlier
            // so this is required 
            // set all items to null
            foreach (var undoEntry in _UndoStack)
            {
                // set all items to null
                for (int i = 0; i < undoEntry.AffectedGalneraParams.Count; i++)
                {
                    var affectedGalneraParams = undoEntry.AffectedGalneraParams[i];
                    affectedGalneraParams.ActionParameter = null;
                    affectedGalneraParams.Galnera = null;
                }

                undoEntry.AffectedGalneraParams.Clear();
                undoEntry.AffectedGalneraParams = null;
            }



            // to free all the entries from the redo stack
            // the memory of each viscons is not freed earlier
            // so this is required
            // set all items to null
            foreach (var redoEntry in _RedoStack)
            {
                // set all items to null
                for (int i = 0; i < redoEntry.AffectedGalneraParams.Count; i++)
                {
                    var affectedGalneraParams = redoEntry.AffectedGalneraParams[i];
                    affectedGalneraParams.ActionParameter = null;
                    affectedGalneraParams.Galnera = null;
                }

                redoEntry.AffectedGalneraParams.Clear();
                redoEntry.AffectedGalneraParams = null;
            }

            _UndoStack.Clear();
            _RedoStack.Clear();
        }

        /// <summary>
        /// assuming that this input method is capable of record all the parameters to perform undo redo
        /// undo redo manager simply record the parameters and viscons provided
        /// </summary>
        /// <param name="action"></param>
        /// <param name="viscons"></param>
        public void RegisterActionForUndo(ActionEnum action,
            System.Collections.ObjectModel.ObservableCollection<IEditGalnera> viscons)
        {
            this.PushUndoAction(action, viscons);

            // a new action makes the pending redo entries outdated
            this._RedoStack.Clear();
        }

        private void PushUndoAction(ActionEnum action,
            System.Collections.ObjectModel.ObservableCollection<IEditGalnera> viscons)
        {
            DesignerUndoRedoAction undoAction = new DesignerUndoRedoAction()
            {
                Action = action,
                AffectedGalneraParams = new List<GalneraSpecificActionParams>()
            };

            // capture all affected viscons one by one
            this.CaptureAffectedViscons(viscons, undoAction);

            // push it to undo stack
            this._UndoStack.Push(undoAction);
        }

        private void RegisterActionForRedo(ActionEnum action,
           System.Collections.ObjectModel.ObservableCollection<IEditGalnera> viscons)
        {
            DesignerUndoRedoAction redoAction = new DesignerUndoRedoAction()
            {
                Action = action,
                AffectedGalneraParams = new List<GalneraSpecificActionParams>()
            };

            // capture all affected viscons one by one
            this.CaptureAffectedViscons(viscons, redoAction);

            // push it to redo stack
            this._RedoStack.Push(redoAction);
        }



        /// <summary>
        /// this captures all the viscons and based on action type generates the parameters to be captured
        /// and adds them to the provided action
        /// </summary>
        /// <param name="viscons"></param>
        /// <param name="actionToCapture"></param>
        private void CaptureAffectedViscons(
            System.Collections.ObjectModel.ObservableCollection<IEditGalnera> viscons,
            DesignerUndoRedoAction actionToCapture)
        {
            GalneraSpecificActionParams galneraSpecificActionParams;
            switch (actionToCapture.Action)
            {
                case ActionEnum.ADD_GALNERA:
                    {
                        // in case of add galnera, we will capture full object graph for each galnera and store it in the undo stack.
                        // in case of undo, process undo redo event needs to be raised to delete the affected galnera
                        foreach (var galnera in viscons)
                        {
                            galneraSpecificActionParams = new GalneraSpecificActionParams()
                            {
                                Galnera = galnera,
                                ActionParameter = galnera.GetSerializedGalneraParameters()
                            };

                            actionToCapture.AffectedGalneraParams.Add(galneraSpecificActionParams);
                        }


                    }
                    break;
                case ActionEnum.REMOVE_GALNERA:
                    {
                        // in case of remove galnera, we will capture full object graph for each galnera and store it in the undo stack.
                        // in case of undo, process undo redo event needs to be raised to render back the deleted galnera
                        foreach (var galnera in viscons)
                        {
                            galneraSpecificActionParams = new GalneraSpecificActionParams()
                            {
                                Galnera = galnera,
                                ActionParameter = galnera.GetSerializedGalneraParameters()
                            };

                            actionToCapture.AffectedGalneraParams.Add(galneraSpecificActionParams);
                        }

                    }
                    break;
                case ActionEnum.MOVE_GALNERA:
                    {
                        foreach (var galnera in viscons)
                        {
                            // capture previous point
                            // we will capture the point and set it during undo
                            galneraSpecificActionParams = new GalneraSpecificActionParams()
                            {
                                Galnera = galnera,
                                ActionParameter = galnera.GetGalneraPosition()

                            };
                            actionToCapture.AffectedGalneraParams.Add(galneraSpecificActionParams);
                        }

                    }
                    break;
                case ActionEnum.RESIZE_GALNERA:
                    {
                        foreach (var galnera in viscons)
                        {
                            // capture previous size
                            // we will capture the Size and set it during undo
                            galneraSpecificActionParams = new GalneraSpecificActionParams()
                            {
                                Galnera = galnera,
                                ActionParameter = galnera.GetGalneraSize()
                            };

                            actionToCapture.AffectedGalneraParams.Add(galneraSpecificActionParams);
                        }
                    }
                    break;
                case ActionEnum.ROTATE_GALNERA:
                    {
                        foreach (var galnera in viscons)
                        {
                            // capture previous angle
                            // we will capture the angle and set it during undo
                            galneraSpecificActionParams = new GalneraSpecificActionParams()
                            {
                                Galnera = galnera,
                                ActionParameter = galnera.GetGalneraAngle()
                            };

                            actionToCapture.AffectedGalneraParams.Add(galneraSpecificActionParams);
                        }
                    }
                    break;


                case ActionEnum.MOVE_RESIZE_GALNERA:
                    {
                        // this action type is used when user either moves the galnera first and then moves it
                        // this means that for undoing of move operation, undo redo manager will request viscons to render
                        // back at the same positions where they were before the move operation (here resize plus move)
                        // so we need to capture both position and size for each affected control for undo redo
                        foreach (var galnera in viscons)
                        {
                            IfRect rect = new IfRect();
                            rect.Left = galnera.GetGalneraPosition().X;
                            rect.Top = galnera.GetGalneraPosition().Y;

                            rect.Height = galnera.GetGalneraSize().Height;
                            rect.Width = galnera.GetGalneraSize().Width;

                            galneraSpecificActionParams = new GalneraSpecificActionParams()
                            {
                                Galnera = galnera,
                                ActionParameter = new IfRect(rect)
                            };

                            actionToCapture.AffectedGalneraParams.Add(galneraSpecificActionParams);
                        }
                    }
                    break;


                case ActionEnum.REORDER_IN_Z_AXIS:
                    {
                        foreach (var galnera in viscons)
                        {
                            // capture its zindex in parent
                            // when we need to perform undo, based on the action type, issue appropriate event to controller
                            int currentPosition = 0;

                            object parent = ITraversalHelper.GetInstance().GetParentGalnera(galnera);
                            if (parent != null)
                            {
                                // zindex will be derived on the basis of the container galnera
                                IContainerGalnera containerGalnera = parent as IContainerGalnera;

                                //treverse unitll we reach the fendetec canvas item
                                IFendeTecCanvas fendetecCanvas =
                                    ITraversalHelper.GetInstance().GetChildOfType<IFendeTecCanvas>(containerGalnera);

                                currentPosition = containerGalnera.GetContentViscons().IndexOf(galnera);
                            }
                            else
                            {
                                //if it is null, its a galnera directly on the layer canvas, fetch the layer
                                //and find the galnera's position among its screen elements
                                Canvas layerCanvas =
                                    (ITraversalHelper.GetInstance().GetParentLayerCanvas(galnera) as Canvas);

                                currentPosition = (layerCanvas.DataContext as Layer).ScreenElements.IndexOf(galnera);

                            }

                            galneraSpecificActionParams = new GalneraSpecificActionParams()
                            {
                                Galnera = galnera,
                                ActionParameter = currentPosition
                            };

                            actionToCapture.AffectedGalneraParams.Add(galneraSpecificActionParams);
                        }
                    }
                    break;

            }


        }

        /// <summary>
        /// This function is responsible to perform undo actions
        /// This function will pop a action from undo stack and will prepare anti action.
        /// Anti action will be leveraged to create undoRedoevent 
        /// This event will be publish in Controller and this event need to handle properly 
        /// during undo operation there could be multiple control involves 
        /// need to hanled that in proper sequense
        /// Before processing the action is pushed in redo stack to perform redo
        /// </summary>
        /// <returns>True if successfuly undo operation is performed else false</returns>
        public bool Undo()
        {
            if (this.CanPerformUndo() == false)
            {
                return false;
            }

            // pop it
            DesignerUndoRedoAction undoAction = this._UndoStack.Pop();

            // think of restoring state from these values
            // get the anti action first corresponding to this action
            ActionEnum antiAction = GetAntiAction(undoAction.Action);

            // register the current state of the viscons to the redo stack
            this.RegisterActionForRedo(antiAction, undoAction.AffectedViscons);

            // raise the event for all viscons, so that controller can take necessary action
            this.PublishCaptureUndoRedoOperation(antiAction, undoAction.AffectedViscons,
                undoAction.AffectedGalneraParams);

            return true;

        }

        /// <summary>
        /// This function is responsible to perform redo actions
        /// This function will pop a action from redo stack and will prepare anti action.
        /// Antiaction will be used to create undoRedoevent
        /// This event will be publish in Controller and this event need to handle properly
        /// during redo operation there could be multiple control involves , need to hanled that in proper sequense.
        /// Before processing the action is pushed in Undo stack to perform undo
        /// </summary>
        /// <returns>True if redo performed successfully else false</returns>
        public bool Redo()
        {
            if (this.CanPerformRedo() == false)
            {
                return false;
            }

            // pop the action
            DesignerUndoRedoAction redoAction = this._RedoStack.Pop();

            // think of restoring state from these values
            // get the anti action first corresponding to this action
            ActionEnum antiAction = GetAntiAction(redoAction.Action);

            //we need to push the action for undo being this is redo action
            PushUndoAction(antiAction, redoAction.AffectedViscons);

            // raise the event for all viscons, so that controller can take necessary action
            this.PublishCaptureUndoRedoOperation(antiAction, redoAction.AffectedViscons,
                redoAction.AffectedGalneraParams);

            return true;

        }


        private void PublishCaptureUndoRedoOperation(ActionEnum action,
            System.Collections.ObjectModel.ObservableCollection<IEditGalnera> viscons,
            List<GalneraSpecificActionParams> galneraSpecificActionParams)
        {
            //local variables
            IfSize sizeToSet;
            if (galneraSpecificActionParams.Count > 0)
            {
                GalneraSpecificActionParams param = galneraSpecificActionParams[0];
                BringScreenInFocus(param.Galnera.GetScreenID());
            }


            switch (action)
            {
                case ActionEnum.ADD_GALNERA:
                    {
                        // for undo it means remove, so we need to raise the request for controller to 
                        // remove the viscons
                        foreach (var galneraSpecificAction in galneraSpecificActionParams)
                        {
                            ProcessUndoRedoOperation(this, action, galneraSpecificAction);
                        }

                    }
                    break;
                case ActionEnum.REMOVE_GALNERA:
                    {

                        // for undo it means add, so we need to raise the request for controller to 
                        // add the specified viscons
                        foreach (var galneraSpecificAction in Enumerable.Reverse(galneraSpecificActionParams))
                        {
                            ProcessUndoRedoOperation(this, action, galneraSpecificAction);

                        }

                    }
                    break;
                case ActionEnum.MOVE_GALNERA:
                    {
                        // specified viscons should be set tp the new caputred points
                        foreach (var galneraSpecificAction in galneraSpecificActionParams)
                        {
                            IfPoint ifPointToSet = (galneraSpecificAction.ActionParameter as IfPoint);

                            if (galneraSpecificAction.Galnera != null)
                            {

                                galneraSpecificAction.Galnera.SetGalneraPosition(ifPointToSet);
                            }
                        }

                    }
                    break;
                case ActionEnum.RESIZE_GALNERA:
                    {
                        // specified viscons should be set to the new capture sizes
                        foreach (var galneraSpecificAction in galneraSpecificActionParams)
                        {
                            sizeToSet = (galneraSpecificAction.ActionParameter as IfSize);

                            if (galneraSpecificAction.Galnera != null)
                            {
                                galneraSpecificAction.Galnera.SetGalneraSize(sizeToSet.Height, sizeToSet.Width);
                            }

                        }

                    }
                    break;
                case ActionEnum.ROTATE_GALNERA:
                    {

                        foreach (var galneraSpecificAction in galneraSpecificActionParams)
                        {
                            double? angleToSet = (galneraSpecificAction.ActionParameter as double?);
                            if (galneraSpecificAction.Galnera != null)
                            {
                                galneraSpecificAction.Galnera.SetGalneraAngle(angleToSet.GetValueOrDefault());
                            }
                        }
                    }
                    break;


                case ActionEnum.MOVE_RESIZE_GALNERA:
                    {
                        // this action type is used when user either moves the galnera first and then moves it
                        // this means that for undoing of move operation, undo redo manager will request viscons to render
                        // back at the same positions where they were before the move operation (here resize plus move)
                        // so we need to set both position and size for each affected control for undo redo
                        foreach (var galneraSpecificAction in galneraSpecificActionParams)
                        {
                            IfRect rect = (galneraSpecificAction.ActionParameter as IfRect);

                            if (galneraSpecificAction.Galnera != null)
                            {
                                galneraSpecificAction.Galnera.SetGalneraPosition(rect.Left, rect.Top);
                                galneraSpecificAction.Galnera.SetGalneraSize(rect.Height, rect.Width);
                            }
                        }

                    }
                    break;

                case ActionEnum.REORDER_IN_Z_AXIS:
                    {

                        // raise the request for controller to reorder the specified viscons
                        foreach (var galneraSpecificAction in galneraSpecificActionParams)
                        {
                            ProcessUndoRedoOperation(this, action, galneraSpecificAction);

                        }

                    }
                    break;
            }
        }

        private static bool ViewIsInLoadedState(IEditGalnera galnera)
        {
            //check if the screen of this galnera is also in loaded state
            if (ScreenManager.Instance.GetScreen(galnera.GetScreenID())
                .ScreenLoadingStatus == ScreenLoadStatus.LOADED)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// use this function to check if undo operation can be perfromed
        /// returns true if can perform undo
        /// </summary>
        /// <returns></returns>
        public bool CanPerformUndo()
        {
            return this._UndoStack.Count > 0;
        }

        /// <summary>
        /// use this function to check if redo operation can be perfromed
        /// returns true if can perform redo
        /// </summary>
        /// <returns></returns>
        public bool CanPerformRedo()
        {
            return this._RedoStack.Count > 0;
        }

    }

    /// <summary>
    /// Defines the list of information on the basis of which the undo redo of a particular 
    /// Galnera shall be handled
    /// </summary>
    public class GalneraSpecificActionParams
    {
        private IEditGalnera _galnera;
        private object _actionParameter;

        public GalneraSpecificActionParams()
        {

        }

        /// <summary>
        /// the galnera that shall be affected during a undo redo call
        /// </summary>
        public IEditGalnera Galnera
        {
            get { return _galnera; }
            set { _galnera = value; }
        }

        /// <summary>
        /// the parameter type and value shall vary on the basis of the action type
        /// </summary>
        public object ActionParameter
        {
            get { return _actionParameter; }
            set { _actionParameter = value; }
        }
    }


}
