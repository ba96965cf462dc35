namespace ImageUndoHistory
{ // Begin namespace

    // Un historial de navegación. Guarda los cambios llevados a cabo en objetos
    // de tipo System.Drawing.Bitmap
    //
    internal sealed class UndoStack
    {
        // Lista de estados. Está dimensionada con el número máximo de estados del historial
        private ImageProcessing.ProcessedImage[] steps;

        // Número máximo de estados que puede almacenar el historial
        private int capacity;

        // Posición (base 0) en el historial
        private int position;

        // Número de estados contenidos en el historial
        private int count;

        // Número de navegaciones
        private int changeCount;

        // Número de la navegación en la que se grabó por última vez en disco
        private int savedChangeCount;

        // maxHistoryItems: Número máximo de estados reservados para el historial
        public UndoStack(int maxHistoryItems)
        {
            // The history always holds at least one slot. A value of zero or less is treated as 1.
            if (maxHistoryItems < 1)
                maxHistoryItems = 1;

            capacity = maxHistoryItems;
            steps = new ImageProcessing.ProcessedImage[maxHistoryItems];
        } // UndoStack


        // Añade un estado al historial
        public void RecordTransform(System.Drawing.Bitmap bitmap,
                                    System.Drawing.Rectangle[] regions,
                                    string name)
        {

            if (savedChangeCount > changeCount)
                savedChangeCount = -1;
            if (position < count)
                steps[position].ReleaseBitmap();
            ++changeCount;
            // When the history is full, the oldest step is released and every step moves down one
            // slot. Position then becomes capacity - 1, so the new step goes into the last slot.
            // For example, with capacity 3 and position 3, steps 1 and 2 move to slots 0 and 1,
            // and the new step goes into slot 2.
            if (position == capacity) {
                // Historial lleno. Eliminar el estado con índice 0; inmediatamente
                // cada estado se copiará a la posición inferior, y el nuevo estado se añadirá
                // en la última posición
                steps[0].ReleaseBitmap();
                for (int i = 1; i < capacity; ++i)
                    steps[i - 1] = steps[i];
                --position;
            } // if

            steps[position] =
                ImageProcessing.ProcessedImage.CreateCrop(bitmap, regions, name);

            // Count is cut back to the new position. Any steps that were undone before this can no
            // longer be redone.
            count = ++position;
			// Bitmaps from the slot at the new position up to capacity are disposed. These belong
			// to steps that can no longer be redone.
			DisposeRedoSteps();
        } // RecordTransform


        // Añade un estado al historial
        public void RecordExifEdit(Dranefen.ImageIO.Exif.ExifTag[] tags,
                       System.Drawing.Imaging.PropertyItem[] propertyItems,
                       Dranefen.Editor.ViewModes.ViewMode viewMode,
                       string name)
        {

            if (savedChangeCount > changeCount)
                savedChangeCount = -1;
            if (position < count)
                steps[position].ReleaseBitmap();
            ++changeCount;
            // This uses the same full-history shift as RecordTransform.
            if (position == capacity)
            {
                // Historial lleno. Eliminar el estado con índice 0: inmediatamente
                // el estado 2 pasará a la posición 1, 3 a la 2, y así sucesivamente. Y el
                // estado recién guardado se añadiría en la última posición
                steps[0].ReleaseBitmap();
                for (int i = 1; i < capacity; ++i)
                   steps[i - 1] = steps[i];
                --position;
            } // if

            steps[position] =
				ImageProcessing.ProcessedImage.CreateWithMetadata(tags, propertyItems, viewMode, name);

            // Count is cut back to the new position, which drops the steps that could be redone.
            count = ++position;
			DisposeRedoSteps();
        } // RecordExifEdit

        
        // Deshace los cambios contenidos en el estado anterior. Para ello toma el estado anterior
        // y lo dibuja encima del bitmap pasado como referencia
        public void Undo(ref System.Drawing.Bitmap bitmap)
        {
            if (CanUndo()) {
                // The counter goes down on undo so that it returns to the value recorded by
                // MarkSaved. For example, if the history is saved at 3, one undo gives 2 and the
                // next redo gives 3 again, so the picture counts as saved.
                --changeCount;
                // Undo moves back first and then reads, so it always takes the step just behind
                // the cursor. Redo reads the slot at the cursor and moves forward only after it
                // has been reapplied.
                ImageProcessing.ProcessedImage step = steps[--position];
                ImageProcessing.ProcessedImage replacement = ImageProcessing.ProcessedImage.Empty;

                switch (step.Operation) {
                    case Dranefen.Editor.ToggleStates.ToggleState.On:
                    {
                        // The edits below act on the caller's bitmap through this editor. The
                        // replacement is built before the properties are written, so it holds the
                        // values that come before this change.
                        Dranefen.ImageIO.Exif.ExifEditor exifEditor =
                            new Dranefen.ImageIO.Exif.ExifEditor(bitmap);

                        switch (step.MetadataSource) {
                            case Dranefen.Editor.ViewModes.ViewMode.Compact:
                                replacement =
                                    ImageProcessing.ProcessedImage.CreateWithMetadata(
                                        step.Tags,
                                        ((Dranefen.ImageIO.ImageEditor)exifEditor).Bitmap.PropertyItems,
                                        step.MetadataSource,
                                        step.Name);

                                foreach (System.Drawing.Imaging.PropertyItem pi in
                                         step.ResultBitmap.PropertyItems)
                                    exifEditor.SetProperty(pi.Type, pi.Id, pi.Value);
                                break;
                            case Dranefen.Editor.ViewModes.ViewMode.Detailed:
                                replacement =
                                    ImageProcessing.ProcessedImage.CreateWithMetadata(
                                        step.Tags,
                                        step.ResultBitmap.PropertyItems,
                                        step.MetadataSource,
                                        step.Name);

                                foreach (System.Drawing.Imaging.PropertyItem pi in
                                    step.ResultBitmap.PropertyItems)
                                    exifEditor.SetProperty(pi.Type, pi.Id, pi.Value);
                                break;
                            case Dranefen.Editor.ViewModes.ViewMode.Expanded:
                                replacement =
                                    ImageProcessing.ProcessedImage.CreateWithMetadata(
                                        step.Tags,
                                        ((Dranefen.ImageIO.ImageEditor)exifEditor).Bitmap.PropertyItems,
                                        step.MetadataSource,
                                        step.Name);

                                foreach (Dranefen.ImageIO.Exif.ExifTag t in step.Tags)
                                    exifEditor.RemoveProperty(t.ID);
                                break;
                        } // switch

                        exifEditor = null;

                        break;
                    } // case

                    case Dranefen.Editor.ToggleStates.ToggleState.Off:
                        // When the size has not changed, only the stored regions are swapped back
                        // in place. When it differs, the whole picture is captured and replaced.
                        if (bitmap.Size == step.OriginalSize) {
                            replacement =
                                ImageProcessing.ProcessedImage.CreateCrop(bitmap,
                                                                          step.Regions,
                                                                          step.Name);
                            ImageProcessing.ProcessedImage.PasteRegions(
                                step.ResultBitmap,
                                bitmap,
                                step.Regions,
                                step.Bounds);
							steps[position].ReleaseBitmap();
                        }
                        else {
                            // The replacement covers the full current bitmap. Redo can then
                            // restore it even though its size differs from the stored one.
                            replacement =
                                ImageProcessing.ProcessedImage.CreateCrop(bitmap,
                                new System.Drawing.Rectangle[] { new System.Drawing.Rectangle(0,
                                                                                               0,
                                                                                               bitmap.Width,
                                                                                               bitmap.Height)
                            },
                                step.Name);
                            // The caller's bitmap is disposed and the reference is replaced by the
                            // stored bitmap. Callers must not keep other references to the old
                            // bitmap.
                            bitmap.Dispose();
                            bitmap = step.ResultBitmap;
                        } // if

                        break;

                    default:
                        return;
                } // switch

                // The slot is overwritten with a capture of the state that was just replaced. Redo
                // can then reapply that slot and swap it back again. If the operation matched
                // neither case, the method has already returned and leaves the slot as it was.
                steps[position] = replacement;
            } // if
        } // Undo


        // Repite los cambios contenidos en el estado actual. Para ello toma el estado actual
        // y lo aplica encima del bitmap pasado como referencia
        public void Redo(ref System.Drawing.Bitmap bitmap)
        {
            if (CanRedo()) {
                ++changeCount;
                // The step at the cursor is the one that was undone most recently.
                ImageProcessing.ProcessedImage step = steps[position];
                ImageProcessing.ProcessedImage replacement = ImageProcessing.ProcessedImage.Empty;

                switch (step.Operation) {
                    case Dranefen.Editor.ToggleStates.ToggleState.On:
                    {
                        Dranefen.ImageIO.Exif.ExifEditor exifEditor =
                            new Dranefen.ImageIO.Exif.ExifEditor(bitmap);

                        switch (step.MetadataSource) {
                            case Dranefen.Editor.ViewModes.ViewMode.Compact:
                                replacement =
                                    ImageProcessing.ProcessedImage.CreateWithMetadata(
                                        step.Tags,
                                        ((Dranefen.ImageIO.ImageEditor)exifEditor).Bitmap.PropertyItems,
                                        step.MetadataSource,
                                        step.Name);

                                foreach (System.Drawing.Imaging.PropertyItem pi in
                                         step.ResultBitmap.PropertyItems)
                                    exifEditor.SetProperty(pi.Type, pi.Id, pi.Value);
                                break;
                            case Dranefen.Editor.ViewModes.ViewMode.Expanded:
                                replacement =
                                    ImageProcessing.ProcessedImage.CreateWithMetadata(
                                        step.Tags,
                                        null,
                                        step.MetadataSource,
                                        step.Name);

                                foreach (System.Drawing.Imaging.PropertyItem pi in
                                    step.ResultBitmap.PropertyItems)
                                    exifEditor.SetProperty(pi.Type, pi.Id, pi.Value);
                                break;
                            case Dranefen.Editor.ViewModes.ViewMode.Detailed:
                                replacement =
                                    ImageProcessing.ProcessedImage.CreateWithMetadata(
                                        step.Tags,
                                        step.ResultBitmap.PropertyItems,
                                        step.MetadataSource,
                                        step.Name);

                                foreach (Dranefen.ImageIO.Exif.ExifTag t in step.Tags)
                                    exifEditor.RemoveProperty(t.ID);
                                break;
                        } // switch

                        exifEditor = null;

                        break;
                    } // case

                    case Dranefen.Editor.ToggleStates.ToggleState.Off:
                        // This is the same size check as in Undo. Regions are pasted when the size
                        // matches, and the whole bitmap is swapped when it does not.
                        if (steps[position].OriginalSize == bitmap.Size) {
                            replacement =
                                ImageProcessing.ProcessedImage.CreateCrop(bitmap,
                                                                          step.Regions,
                                                                          step.Name);
                            ImageProcessing.ProcessedImage.PasteRegions(
                                step.ResultBitmap,
                                bitmap,
                                step.Regions,
                                step.Bounds);
                            steps[position].ReleaseBitmap();
                        }
                        else {
                            replacement =
                                ImageProcessing.ProcessedImage.CreateCrop(bitmap,
                                                                    new System.Drawing.Rectangle[] {
                                                                        new System.Drawing.Rectangle(0,
                                                                                                     0,
                                                                                                     bitmap.Width,
                                                                                                     bitmap.Height)
                                                                    },
                                                                    step.Name);
                            // The caller's bitmap is disposed and replaced by the stored one, just
                            // as in Undo.
                            bitmap.Dispose();
                            bitmap = step.ResultBitmap;
                        } // if

                        break;

                    default:
                        return;
                } // switch

                // The slot is swapped with the state before the redo, and then the cursor moves
                // past it.
                steps[position++] = replacement;
            } // if
        } // Redo


        // Borra cada una de los estados(bitmaps) dentro de la lista de estados
        public void Clear()
        {
            // Only the first count slots hold steps, so only those are released.
            for (int i = 0; i < count; steps[i++].ReleaseBitmap()) ;

            // Dejar historial vacío
            count = position = 0;
            // ChangeCount is not reset here. The picture counts as saved only if changeCount is
            // zero at this point.
            savedChangeCount = 0;
        } // Clear

		// Limpiar historial. Liberar los bitmaps de los estados de la lista a partir
		// de la posición actual. Esto nos permite desechar aquellos cambios que el
		// usuario deshizo antes de añadir un nuevo estado
		private void DisposeRedoSteps()
		{
			// The loop runs to capacity, not to count. Slots with no bitmap are skipped.
			for (int i = position; i < capacity; ++i)
                if (steps[i].ResultBitmap != null)
				    steps[i].ResultBitmap.Dispose();
		} // DisposeRedoSteps
        
        // Último estado que se puede deshacer, o un estado vacío si no hay ninguno
        [System.Runtime.CompilerServices.SpecialName]
        public ImageProcessing.ProcessedImage TopUndoStep()
        {
            // The step to undo sits just before the cursor.
            return (CanUndo() ?
                    steps[position - 1] :
                    ImageProcessing.ProcessedImage.Empty);
        } // TopUndoStep


        // Siguiente estado que se puede rehacer, o un estado vacío si no hay ninguno
        [System.Runtime.CompilerServices.SpecialName]
        public ImageProcessing.ProcessedImage NextRedoStep()
        {
            return (CanRedo() ? steps[position] : ImageProcessing.ProcessedImage.Empty);
        } // NextRedoStep


        // Si vale true indica que la posición actual no es la primera
        // (se podría "deshacer" la operación anterior)
        [System.Runtime.CompilerServices.SpecialName]
        public bool CanUndo()
        {
            // Position is the number of steps in front of the cursor that can be undone, so zero
            // means there is nothing to undo.
            return position > 0;
        } // CanUndo


        // Si vale true indica que el estado actual de la posición
        // (no el de la tabla) no es el último (se podría "rehacer" la operación, pues
        // indica que la la operación fue deshecha)
        [System.Runtime.CompilerServices.SpecialName]
        public bool CanRedo()
        {
            // Steps between position and count were undone and can be applied again.
            return position < count;
        } // CanRedo


        // Si vale true indica que el historial no está vacío
        [System.Runtime.CompilerServices.SpecialName]
        public bool HasSteps()
        {
            return count > 0;
        } // HasSteps


        // Si vale true indica que el número de cambios llevados a cabo no ha variado
        // desde la última vez que el sistema guardó los cambios en disco
		[System.Runtime.CompilerServices.SpecialName]
		public bool IsAtSavedVersion()
		{
			// This compares counters, not picture contents. Undoing and then redoing back to the
			// same count counts as saved again.
			return changeCount == savedChangeCount;
		} // IsAtSavedVersion


		// Informa al sistema que el usuario ha grabado todos los cambios llevados a cabo
        // hasta el momento
		public void MarkSaved()
		{
            // This records the current change counter as the saved point.
            savedChangeCount = changeCount;
		} // MarkSaved


        // Devuelve el número máximo de elementos que puede almacenar este historial
        [System.Runtime.CompilerServices.SpecialName]
        public int Capacity()
        {
            return capacity;
        } // Capacity
    } // UndoStack

} // End of namespace
