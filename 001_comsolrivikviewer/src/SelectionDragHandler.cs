/*
 * Turns left-button mouse drags on a DocumentView into an action chosen by the view's mode: mode 1
 * pans, mode 3 stores the drag rectangle, and mode 2 also rebuilds the text selection. The drag's
 * start point is read from the view's pressed X and Y, so those must already hold it when drags
 * arrive. In mode 2, every page found from the current scroll position onward that has a renderer
 * gets its clip area and listener list reset. Then each text run on that page that overlaps the
 * normalized selection adds a substring TextRun to the page's listeners and its highlight shape to
 * the page's clip area.
 */
using IKVM.Runtime;
using java.awt;
using java.awt.@event;
using java.awt.geom;
using java.lang;
using java.util;
using javax.swing;

namespace com.solrivik.viewer
{
	internal sealed class SelectionDragHandler : MouseMotionAdapter
	{
		private DocumentView view;

		internal SelectionDragHandler(DocumentView view)
		{
			this.view = view;
		}

		public override void mouseDragged(MouseEvent mouseEvent)
		{
			if (!SwingUtilities.isLeftMouseButton(mouseEvent))
			{
				return;
			}
			// Event coordinates are relative to the component returned by GetPagePanel(), so its location is
			// added to get view coordinates.
			int x = mouseEvent.getX() + ((Component)view.GetPagePanel()).getLocation().x;
			int y = mouseEvent.getY() + ((Component)view.GetPagePanel()).getLocation().y;
			// After each pan the stored point becomes the current position, so the next drag event
			// pans from where this one ended.
			if (view.GetMode() == 1)
			{
				view.PanBy(mouseEvent, view.GetPressedX(), view.GetPressedY());
				view.SetPressedX(x);
				view.SetPressedY(y);
				((Component)view).repaint();
			}
			else if (view.GetMode() == 3)
			{
				int left = view.GetPressedX();
				int top = view.GetPressedY();
				// Width and height stay signed here: a press at (100,50) dragged to (60,80) gives
				// width -40 and height 30, and the view stores that signed rectangle.
				int width = x - view.GetPressedX();
				int height = y - view.GetPressedY();
				DocumentView.SetSelectionRectAfterDrag(view, new Rectangle(left, top, width, height));
				((Component)view.GetPagePanel()).repaint();
			}
			else if (view.GetMode() == 2)
			{
				int left = view.GetPressedX();
				int top = view.GetPressedY();
				int width = x - view.GetPressedX();
				int height = y - view.GetPressedY();
				DocumentView.SetSelectionRectAfterDrag(view, new Rectangle(left, top, width, height));
				// The rectangle is normalized for hit testing, so (100,50,-40,30) becomes
				// (60,50,40,30); a zero height becomes 1, but a zero width stays 0.
				if (width < 0)
				{
					left += width;
					width = -width;
				}
				if (height < 0)
				{
					top += height;
					height = -height;
				}
				else if (height == 0)
				{
					height = 1;
				}
				Rectangle selection = new Rectangle(left, top, width, height);
				// The previous text selection is dropped before it is rebuilt from the current
				// rectangle.
				DocumentView.ClearTextSelectionOf(view);
				ArrayList pages = DocumentView.GetPagesList(view);
				// Page numbers start at the page under the current scroll position and cover as
				// many numbers as the pages list has entries.
				int firstPage = view.GetPageAtScroll(view.getHorizontalScrollBar().getValue(), view.getVerticalScrollBar().getValue());
				for (int pageNumber = firstPage; pageNumber < firstPage + DocumentView.GetPagesListSize(view); pageNumber++)
				{
					PageLayer page = (PageLayer)DocumentView.GetPageCache(view).get((object)new Integer(pageNumber));
					// On a cache miss, the pages list is scanned for a layer whose current page
					// index matches.
					if (page == null)
					{
						for (int j = 0; j < pages.size(); j++)
						{
							object candidate = pages.get(j);
							if (((PageLayer)candidate).GetCurrentPageIndex() == pageNumber)
							{
								page = (PageLayer)candidate;
								break;
							}
						}
					}
					if (page != null && page.GetRenderer() != null)
					{
						// Highlights and selected runs are cleared on every rendered page,
						// including pages the selection no longer touches.
						page.SetClipArea(new Area());
						page.GetListeners().clear();
						// The page's position in view coordinates is its own x plus its parent's
						// x, minus the scroll value.
						int pageX = ((JComponent)page).getX() + ((Component)((Component)page).getParent()).getX() - view.getHorizontalScrollBar().getModel().getValue();
						int pageY = ((JComponent)page).getY() + ((Component)((Component)page).getParent()).getY() - view.getVerticalScrollBar().getModel().getValue();
						Rectangle pageBounds = new Rectangle(pageX, pageY, ((JComponent)page).getWidth(), ((JComponent)page).getHeight());
						if (pageBounds.intersects(selection))
						{
							Vector runs = page.GetRenderer().Commands;
							for (int j = 0; j < runs.size(); j++)
							{
								TextRun run = (TextRun)runs.get(j);
								if (run.page != pageNumber)
								{
									continue;
								}
								// The page offset is kept in the same 15-times units that the
								// selection transform below scales into.
								int offsetX = 15 * (((JComponent)page).getX() + ((Component)((Component)page).getParent()).getX());
								int offsetY = 15 * (((JComponent)page).getY() + ((Component)((Component)page).getParent()).getY());
								AffineTransform transform = (AffineTransform)run.GetTransform().clone();
								// Undoing the transform's rotation lets getScaleX and getScaleY
								// read the plain scale; these give the size of one run unit after
								// the 15 factor.
								transform.concatenate(AffineTransform.getRotateInstance(-AffineAngleCalculator.GetRotationAngle(transform)));
								double scaleX = transform.getScaleX();
								double scaleY = transform.getScaleY();
								double unitWidth = 15.0 * scaleX;
								double unitHeight = 15.0 * scaleY;
								Area textArea = new Area(run.GetLogicalHighlightShape(0, run.text.Length));
								// The highlight is placed at the run's zoomed origin and scaled by
								// zoom times 15, so a zoom of 2 gives a scale of 30.
								AffineTransform zoomTransform = AffineTransform.getTranslateInstance((double)(float)(run.x * view.GetZoomFactor()), (double)(float)(run.y * view.GetZoomFactor()));
								zoomTransform.scale((double)(float)(view.GetZoomFactor() * 15f), (double)(float)(view.GetZoomFactor() * 15f));
								textArea.transform(zoomTransform);
								Rectangle textBounds = textArea.getBounds();
								if (run.angle != 0)
								{
									// The rotation by -angle degrees pivots at the run's zoomed
									// origin; at 180 degrees the pivot moves right by half the
									// text width.
									AffineTransform rotation = AffineTransform.getRotateInstance((float)(-(float)run.angle / 180f) * Math.PI, (double)(float)((float)(run.x * view.GetZoomFactor()) + ((run.angle != 180) ? 0 : (textBounds.width / 2))), (double)(float)(run.y * view.GetZoomFactor()));
									textArea.transform(rotation);
								}
								textBounds = textArea.getBounds();
								int start = 0;
								int end = 0;
								Area selectionArea = new Area((Shape)selection);
								// The selection is moved by the panel position and the page
								// offset, then scaled by 15, to reach the text area's space.
								AffineTransform selectionTransform = AffineTransform.getScaleInstance(15.0, 15.0);
								selectionTransform.translate(-((JComponent)view.GetPagePanel()).getX() - offsetX / 15.0, -((JComponent)view.GetPagePanel()).getY() - offsetY / 15.0);
								selectionArea.transform(selectionTransform);
								Rectangle scaledSelection = selectionArea.getBounds();
								Area hitArea = new Area((Shape)scaledSelection);
								hitArea.intersect(textArea);
								if (!hitArea.isEmpty())
								{
									try
									{
										// The overlap is rotated back into the run's unrotated
										// frame, so its bounds line up with character positions.
										AffineTransform unrotate = AffineTransform.getRotateInstance(-AffineAngleCalculator.GetRotationAngle(run.GetTransform()) + (float)(run.angle / 180f) * Math.PI, (double)(float)((float)(run.x * view.GetZoomFactor()) + ((run.angle != 180) ? 0 : (textBounds.width / 2))), (double)(float)(run.y * view.GetZoomFactor()));
										hitArea = new Area(unrotate.createTransformedShape((Shape)hitArea));
										Rectangle2D.Double hitBounds = new Rectangle2D.Double();
										hitBounds.setRect(((Shape)hitArea).getBounds2D());
										// Offsets from the run origin are divided by the unit size
										// and the zoom; the top-left corner gives the start index
										// and the bottom-right corner gives the end index.
										float startX = (float)((hitBounds.x - (float)(run.x * view.GetZoomFactor())) / unitWidth / view.GetZoomFactor());
										float startY = (float)((hitBounds.y - (float)(run.y * view.GetZoomFactor())) / unitHeight / view.GetZoomFactor());
										start = run.GetCharIndexAt(startX, startY);
										float endX = (float)((hitBounds.x - (float)(run.x * view.GetZoomFactor()) + hitBounds.width) / unitWidth / view.GetZoomFactor());
										float endY = (float)((hitBounds.y - (float)(run.y * view.GetZoomFactor()) + hitBounds.height) / unitHeight / view.GetZoomFactor());
										end = run.GetCharIndexAt(endX, endY);
										Area selectedArea = new Area(run.GetLogicalHighlightShape(start, end));
										zoomTransform = AffineTransform.getTranslateInstance((double)(float)(run.x * view.GetZoomFactor()), (double)(float)(run.y * view.GetZoomFactor()));
										zoomTransform.scale((double)(float)(view.GetZoomFactor() * 15f), (double)(float)(view.GetZoomFactor() * 15f));
										selectedArea.transform(zoomTransform);
										if (run.angle != 0)
										{
											AffineTransform rotation = AffineTransform.getRotateInstance((float)(-(float)run.angle / 180f) * Math.PI, (double)(float)((float)(run.x * view.GetZoomFactor()) + ((run.angle != 180) ? 0 : (textBounds.width / 2))), (double)(float)(run.y * view.GetZoomFactor()));
											selectedArea.transform(rotation);
										}
										// The indexes are put in ascending order for the
										// substring; the highlight shape above uses them in their
										// original order.
										if (start > end)
										{
											int swap = start;
											start = end;
											end = swap;
										}
										// The new run copies every property of the source run
										// except its text, which becomes the selected substring.
										TextRun selectedRun = new TextRun(run.GetLayout(), (AffineTransform)run.GetTransform().clone(), run.x, run.y, run.page, java.lang.String.instancehelper_substring(run.text, start, end), run.angle, run.GetDirection());
										page.GetListeners().add((object)selectedRun);
										page.GetClipArea().add(selectedArea);
									}
									catch (System.Exception ex)
									{
										// Java runtime exceptions print a stack trace, other Java
										// exceptions log the indexes, and all other exceptions are
										// rethrown; in the first two cases the loop goes on to the
										// next run.
										RuntimeException runtimeException = ByteCodeHelper.MapException<RuntimeException>(ex, ByteCodeHelper.MapFlags.None);
										if (runtimeException != null)
										{
											ViewerUtils.PrintStackTrace(runtimeException);
										}
										else if (ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) != null)
										{
											ViewerUtils.Error("Text Selection: indexes: " + start + "    " + end);
										}
										else
										{
											throw;
										}
									}
								}
							}
						}
					}
				}
				((Component)view.GetPagePanel()).repaint();
			}
		}
	}
}
